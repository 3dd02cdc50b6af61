using System;
using System.Collections.Generic;
using System.Linq;
using Corrupted;
using Microsoft.Xna.Framework.Input;
using MyDataTypes;
using Xunit;

namespace Corrupted.Tests
{
    public class LevelDataTests
    {
        static readonly string[] Shipped = Enumerable.Range(0, 12).Select(n => "Levels//level" + n + "//levelData")
            .Concat(new[] { "Levels//Arena1//levelData", "Levels//Arena2//levelData" }).ToArray();

        [Fact]
        public void EveryShippedLevelLoadsAndRuns()
        {
            foreach (string asset in Shipped)
            {
                using (GameRunner run = new GameRunner())
                {
                    GamePlay play = run.StartLevel(asset, 2);
                    Assert.Equal(play.levelData.tilesWide, play.LevelTiles.GetLength(0));
                    Assert.Equal(play.levelData.tilesHigh, play.LevelTiles.GetLength(1));
                    Assert.True(play.levelColMap[0, 0].isCollision, asset + ": the corner is a wall");
                    Assert.Equal(play.levelData.levelObjs.Count, play.ObjectTexs.Count);
                    Assert.Equal(play.levelData.enemyTypes.Count, play.EnemiesTypes.Count);
                    run.Frames(120);
                    Assert.Same(play, run.Top<GamePlay>());
                }
            }
        }
    }
}
