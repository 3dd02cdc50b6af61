/*
 * Holds one map tile's foreground and background textures, their rotations, its world position and
 * optional collision data, with constructors for loading a level and for placing tiles in an
 * editor or at runtime. getColData returns the collision mask matching the background rotation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

using MyDataTypes;
namespace Corrupted
{
    public class Tile
    {
        public AnimatedTexture foreground, background;
		public bool hasCollision;
        public TileColData colData;
        public float backRotation, foreRotation;
        public Vector2 Location;

        /// <summary>
        /// Constructor for mapMaker
        /// </summary>
        public Tile()
        {

        }

        /// <summary>
        /// constructor for when reading in level file
        /// </summary>
        public Tile(AnimatedTexture fore, AnimatedTexture back, TileColData colD,
            float BR, float FR)
        {
            // Location is not set here, so tiles read from a level file keep Vector2.Zero;
            // hasCollision is true only when collision data is given.
            foreground = fore;
            background = back;
            if (colD != null)
            {
                colData = colD;
                hasCollision = true;
            }
            backRotation = BR;
            foreRotation = FR;
        }

        /// <summary>
        /// adding a tile when editing a map
        /// </summary>
        public Tile(int xloc, int yloc, AnimatedTexture fore, AnimatedTexture back,
            TileColData colD, ref float BR, ref float FR)
        {
            // Tiles are 150 pixels square and Location is the tile's center: column 2 gives x = 2
            // × 150 + 75 = 375.
            Location = new Vector2(xloc * 150 + 75, yloc * 150 + 75);
            foreground = fore; background = back; hasCollision = true;
            backRotation = BR;
            foreRotation = FR;
            colData = colD;
        }

        /// <summary>
        /// Adding tiles not in edit mode
        /// </summary>
        public Tile(int xloc, int yloc, AnimatedTexture fore, AnimatedTexture back,
            ref float BR, ref float FR)
        {
            Location = new Vector2(xloc * 150 + 75, yloc * 150 + 75);
            foreground = fore; background = back; hasCollision = false;
            backRotation = BR;
            foreRotation = FR;
        }

        public byte[] getColData()
        {
            // The thresholds read the rotation in radians: about 1.57 selects colData90, about
            // 3.14 colData180, about 4.71 colData270, and 0 the unrotated mask.
            if (backRotation > 4)
            {
                return colData.colData270;
            }
            else if (backRotation > 3)
            {
                return colData.colData180;
            }
            else if (backRotation > 1)
            {
                return colData.colData90;
            }
            return colData.colData;
        }
    }
}
