/*
 * Groups three save entry points, for level data, player stats and a tile info map keyed by int;
 * each takes the Game1 instance first.
 */
using System.Collections.Generic;

using MyDataTypes;


namespace Corrupted
{
    class DataXMLWriter
    {
        public void SaveLevelXML(Game1 game1, LevelData levelData)
        {
        }
        public void SavePlayerStatsXML(Game1 game1, PlayerStats playerstats)
        {
        }
        public void SaveTileInfoXML(Game1 game1, Dictionary<int, TileInfo> tileInfo)
        {
        }
    }
}
