using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Corrupted
{
    /// <summary>
    /// Finds routes for enemies and bosses over the level's node grid, map[column, row], where a
    /// node is gamePlay.checkSize pixels square. A node is blocked by a collision flag, by any
    /// object on it, or by any unit on it other than the one asking. The grid's lists change while
    /// the level runs, so every call reads the live grid.
    /// </summary>
    public class A_Star
    {
        #region Fields
        private collisionNodes[,] map;
        private GamePlay gamePlay;
        /// <summary>
        /// The nodes of the last route found, from the start node to the goal node. Each start
        /// makes a new list, since callers keep and shorten it.
        /// </summary>
        public List<Vector2> Path = new List<Vector2>();
        #endregion

        #region Constructor
        /// <summary>
        /// The third argument is not used; GamePlay passes null.
        /// </summary>
        public A_Star(collisionNodes[,] _map, GamePlay _gamePlay, object unused)
        {
            map = _map;
            gamePlay = _gamePlay;
        }
        #endregion

        #region Line of sight
        /// <summary>
        /// True when a box the size of from can slide in a straight line until its centre is on
        /// the centre of to without touching a blocked node. The box is tested every quarter node
        /// along the way. Nodes that from or to already cover count as open, since the unit and its
        /// target stand there.
        /// </summary>
        public bool isPathClear(Rectangle from, Rectangle to, GamePlay gamePlay, Unit self)
        {
            int size = gamePlay.checkSize;
            int moveX = to.Center.X - from.Center.X;
            int moveY = to.Center.Y - from.Center.Y;
            int steps = Math.Max(Math.Abs(moveX), Math.Abs(moveY)) * 4 / size + 1;
            for (int i = 0; i <= steps; i++)
            {
                Rectangle box = from;
                box.Offset(moveX * i / steps, moveY * i / steps);
                for (int x = box.Left / size; x <= box.Right / size; x++)
                    for (int y = box.Top / size; y <= box.Bottom / size; y++)
                    {
                        if (covers(from, x, y, size) || covers(to, x, y, size))
                            continue;
                        if (x < 0 || y < 0 || x >= map.GetLength(0) || y >= map.GetLength(1) || isBlocked(x, y, self))
                            return false;
                    }
            }
            return true;
        }

        /// <summary>
        /// The nodes a rectangle covers, counted the way units register on the grid: Left / size
        /// to Right / size inclusive.
        /// </summary>
        private bool covers(Rectangle rect, int x, int y, int size)
        {
            return x >= rect.Left / size && x <= rect.Right / size && y >= rect.Top / size && y <= rect.Bottom / size;
        }
        #endregion

        #region Path finding
        /// <summary>
        /// Searches from the node under (startX, startY) to the node under (goalX, goalY), both in
        /// world pixels, moving to any of the eight neighbours. A diagonal step needs both nodes
        /// beside it open, so routes never cut a wall's corner. Straight steps cost 10 and
        /// diagonal steps 14. The goal node counts as open. Path holds the route, start node first
        /// and goal node last; false means there is no route.
        /// </summary>
        public bool start(int startX, int startY, int goalX, int goalY, Unit self)
        {
            int size = gamePlay.checkSize;
            int width = map.GetLength(0);
            int height = map.GetLength(1);
            int goalCol = goalX / size;
            int goalRow = goalY / size;
            Path = new List<Vector2>();
            if (startX < 0 || startY < 0 || goalX < 0 || goalY < 0 || startX / size >= width || startY / size >= height || goalCol >= width || goalRow >= height)
                return false;

            int goal = goalCol + goalRow * width;
            int[] cost = new int[width * height];
            int[] parent = new int[width * height];
            bool[] closed = new bool[width * height];
            for (int i = 0; i < cost.Length; i++)
                cost[i] = int.MaxValue;
            PriorityQueue<int, int> open = new PriorityQueue<int, int>();
            int first = startX / size + startY / size * width;
            cost[first] = 0;
            open.Enqueue(first, 0);

            int node;
            int priority;
            while (open.TryDequeue(out node, out priority))
            {
                if (node == goal)
                {
                    for (int n = goal; n != first; n = parent[n])
                        Path.Add(new Vector2(n % width, n / width));
                    Path.Add(new Vector2(first % width, first / width));
                    Path.Reverse();
                    return true;
                }
                if (closed[node])
                    continue;
                closed[node] = true;

                int x = node % width;
                int y = node / width;
                for (int dx = -1; dx <= 1; dx++)
                    for (int dy = -1; dy <= 1; dy++)
                    {
                        int nx = x + dx;
                        int ny = y + dy;
                        if ((dx == 0 && dy == 0) || nx < 0 || ny < 0 || nx >= width || ny >= height)
                            continue;
                        if (!isOpen(nx, ny, goal, self))
                            continue;
                        if (dx != 0 && dy != 0 && (!isOpen(nx, y, goal, self) || !isOpen(x, ny, goal, self)))
                            continue;
                        int next = nx + ny * width;
                        int nextCost = cost[node] + (dx != 0 && dy != 0 ? 14 : 10);
                        if (nextCost < cost[next])
                        {
                            cost[next] = nextCost;
                            parent[next] = node;
                            // Octile distance: never more than the true cost, so the first time
                            // the goal leaves the queue its route is a shortest one.
                            int distX = Math.Abs(nx - goalCol);
                            int distY = Math.Abs(ny - goalRow);
                            open.Enqueue(next, nextCost + 10 * (distX + distY) - 6 * Math.Min(distX, distY));
                        }
                    }
            }
            return false;
        }

        private bool isOpen(int x, int y, int goal, Unit self)
        {
            return x + y * map.GetLength(0) == goal || !isBlocked(x, y, self);
        }
        #endregion

        #region Grid
        private bool isBlocked(int x, int y, Unit self)
        {
            if (map[x, y].isCollision || map[x, y].ObjOnNode.Count > 0)
                return true;
            foreach (Unit unit in map[x, y].charOnNode)
            {
                if (unit != self)
                    return true;
            }
            return false;
        }
        #endregion
    }
}
