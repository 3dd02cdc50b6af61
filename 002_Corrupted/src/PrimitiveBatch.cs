using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Primitives
{
    /// <summary>
    /// Draws single coloured lines in screen pixels. There is no Begin/End: every DrawLine sets
    /// its own effect, projection and device state and draws at once, so callers end their
    /// SpriteBatch first (or draw inside a Deferred batch, whose sprites are drawn later at End).
    /// </summary>
    public class PrimitiveBatch
    {
        #region Fields

        private GraphicsDevice device;
        private BasicEffect basicEffect;
        private VertexPositionColor[] vertices = new VertexPositionColor[2];

        #endregion

        #region Constructor

        public PrimitiveBatch(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
            basicEffect = new BasicEffect(device);
            basicEffect.VertexColorEnabled = true;
        }

        #endregion

        #region Draw

        /// <summary>
        /// One line from start to end, its colour blended from startColor to endColor. (0, 0) is
        /// the top left of the viewport, y grows downward.
        /// </summary>
        public void DrawLine(Vector2 start, Vector2 end, Color startColor, Color endColor)
        {
            basicEffect.Projection = Matrix.CreateOrthographicOffCenter(0, device.Viewport.Width, device.Viewport.Height, 0, 0, 1);
            // Half a pixel in, so a line at y = 150 falls on pixel row 150 and not on the edge
            // between two rows.
            vertices[0] = new VertexPositionColor(new Vector3(start.X + 0.5f, start.Y + 0.5f, 0), startColor);
            vertices[1] = new VertexPositionColor(new Vector3(end.X + 0.5f, end.Y + 0.5f, 0), endColor);

            device.BlendState = BlendState.AlphaBlend;
            device.DepthStencilState = DepthStencilState.None;
            device.RasterizerState = RasterizerState.CullNone;
            basicEffect.CurrentTechnique.Passes[0].Apply();
            device.DrawUserPrimitives(PrimitiveType.LineList, vertices, 0, 1);
        }

        #endregion
    }
}
