using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MyDataTypes;
using Microsoft.Xna.Framework.Audio;

namespace Corrupted
{
    public partial class Enemy : Unit
    {
        #region Variables

        //Enemy Data
		public EnemyData enemyData; //Holds setting for the enemy type.
		public DropType drop; //Holds value for what enemy will drop.

        private float failSafeTimer = 0.0f; //Timer for remove self if not on the map
		private const float PathFindingTimerMax = 0.15f;
		private float PathFindingTimer;
		public Textures textures;

		//Attacking data
        private Vector2 AttackingDirection = new Vector2(0, 0);

		//Enemy Attack States
		private AttackState attackState = AttackState.Attack;

		//Movement
		public List<Vector2> path;
        /// <summary>
        /// Starts as an empty list, so it is never null on construction, but an index into it is
        /// only valid once points are added.
        /// </summary>
        public List<Vector2> PatrolPath = new List<Vector2>();
		/// <summary>
		/// Index into PatrolPath; zero refers to the first point, which does not exist while the
		/// list is empty.
		/// </summary>
		private int PatrolPathSection = 0;
		private Vector2 MovingToLocation = Vector2.Zero;

		//Misc
		public EnemySpawner SpawnPoint;
		/// <summary>
		/// Starts false, so the enemy begins without line of sight.
		/// </summary>
		bool LOS = false;
		public Rectangle LevelGoal;
		public bool RemoveAtGoal;
        public bool Anchored; // will stay still until a key is pressed
        /// <summary>
        /// Only meaningful while Anchored is true.
        /// </summary>
        public int Key;  // The key the enemy refers to if Anchored

		// Frame data
		public Rectangle[] IdleanimationFrame;
		/// <summary>
		/// Each Frame array is paired with the Origin array of the same animation name.
		/// </summary>
		public Vector2[] IdleanimationOrigin;

		public Rectangle[] BlockanimationFrame;
		public Vector2[] BlockanimationOrigin;

		public Rectangle[] BowanimationFrame;
		public Vector2[] BowanimationOrigin;

		public Rectangle[] GetUpanimationFrame;
		public Vector2[] GetUpanimationOrigin;

		public Rectangle[] KnockDownanimationFrame;
		public Vector2[] KnockDownanimationOrigin;

		public Rectangle[] LeftSlashanimationFrame;
		public Vector2[] LeftSlashanimationOrigin;

		public Rectangle[] RightSlashanimationFrame;
		public Vector2[] RightSlashanimationOrigin;

		public Rectangle[] TakeDamageanimationFrame;
		public Vector2[] TakeDamageanimationOrigin;

		public Rectangle[] WalkanimationFrame;
		public Vector2[] WalkanimationOrigin;

		SoundEffect HitSound1;
		SoundEffect HitSound2;

		public Target target;

		#endregion
    }
}
