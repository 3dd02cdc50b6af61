/*
 * Level decoration whose back animation, and front animation if present, advance every update.
 * Front animations are started and set to loop at construction.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MyDataTypes;
namespace Corrupted
{
    public class Scenery : DynamicObject
    {
        public Scenery(GamePlay gamePlay, DynamicObjectData objectData)
            : base(gamePlay, objectData)
        {
            if(foreAnimation != null)
            {
                foreAnimation.Play();
                foreAnimation.isOneCycle = false;
            }
            // Contains is case-sensitive, so only names holding uppercase BRIDGE get the fixed
            // back depth.
            if(objectData.name.Contains("BRIDGE"))
            {
                backAnimation.Depth = 0.949f;
            }
        }
        public override void Update(float elapsed)
        {
            backAnimation.UpdateFrame(elapsed);
            if(foreAnimation != null)
            {
                foreAnimation.UpdateFrame(elapsed);
            }
            base.Update(elapsed);
        }
    }
}
