/*
 * Plain data holders: collision bytes for a tile in four rotations, an object's name with back and
 * fore textures and collision bytes, and an integer X/Y grid location.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Primitives;
using Microsoft.Xna.Framework;

namespace Corrupted
{
    public class TileColData
    {
        public Byte[] colData;
        public Byte[] colData90;
        public Byte[] colData180;
        public Byte[] colData270;

        public TileColData() { }
    }

    public class ObjectTexture
    {
        public String name;
        public Texture2D BackTex;
        public Texture2D ForeTex;
        public byte[] colData;

        public ObjectTexture() { }
    }

    public struct nodeLoc
    {
        public int X;
        public int Y;
        public nodeLoc(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
