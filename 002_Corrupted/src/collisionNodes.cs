/*
 * Per-node collision data: a blocking flag plus lists of occupying units and objects.
 */
using System.Collections.Generic;

namespace Corrupted
{
    public struct collisionNodes
    {
        public List<Unit> charOnNode;
        public bool isCollision;
        public List<GameObject> ObjOnNode;
    }
}
