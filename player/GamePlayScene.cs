// The checkout scene (GamePlay) and the restock screen (StockItems), built from what their scripts use.
using UnityEngine;
using UnityEngine.UI;
using static GamePlayer.Kit;

namespace GamePlayer
{
    public static partial class Scenes
    {
        static void StockItems()
        {
        }

        static void GamePlay()
        {
        }
    }
}
