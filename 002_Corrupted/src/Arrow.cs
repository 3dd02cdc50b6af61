/*
 * Holds the state of one projectile: who fired it, where it is, where it is heading, how it is
 * drawn and what kind of shot it is. Each of the three constructors records the shooter in only
 * one of unit, enemy or boss and leaves the other two null. WasSA is set only by the player
 * constructor, so enemy and boss arrows keep the default false.
 */
using Microsoft.Xna.Framework;

namespace Corrupted
{
  public class Arrow
  {
    #region Attributes
    public Vector2 direction, location;
    public PlayerUnit unit;
    public Enemy enemy;
    public Boss boss;
    /// <summary>
    /// A 10x10 box inset 2 pixels from the starting location, built once in each constructor from
    /// the location at that moment.
    /// </summary>
    public Rectangle arrowBounds;
    public float rotation;
    public AType aType;
    public bool WasSA;
    public Vector2 movingVelocity;

    public enum AType
    {
      Normal,
      Fire,
      Ice,
    }

    #endregion

    public Arrow( PlayerUnit _unit, Vector2 _location, Vector2 _direction, Vector2 _movingVelocity, AType _aType, bool _WasSA, float rot )
    {
      unit = _unit;
      location = _location;
      direction = _direction;
      movingVelocity = _movingVelocity;
      arrowBounds = new Rectangle( (int)location.X + 2, (int)location.Y + 2, 10, 10 );
      rotation = rot;
      aType = _aType;
      WasSA = _WasSA;
    }

    public Arrow( Enemy _unit, Vector2 _location, Vector2 _direction, Vector2 _movingVelocity, AType _aType, float rot )
    {
      enemy = _unit;
      location = _location;
      direction = _direction;
      movingVelocity = _movingVelocity;
      arrowBounds = new Rectangle( (int)location.X + 2, (int)location.Y + 2, 10, 10 );
      rotation = rot;
      aType = _aType;
    }

    public Arrow( Boss _unit, Vector2 _location, Vector2 _direction, Vector2 _movingVelocity, AType _aType, float rot )
    {
      boss = _unit;
      location = _location;
      direction = _direction;
      movingVelocity = _movingVelocity;
      arrowBounds = new Rectangle( (int)location.X + 2, (int)location.Y + 2, 10, 10 );
      rotation = rot;
      aType = _aType;
    }

  }
}
