/*
 * Static shop constants read without an instance: capacities, powers, durations and prices for the
 * backpack, lamp, dynamite, bomb, rescue, x-ray, ladder and five pickaxe tiers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;

namespace Mine
{
    public class ItemValueHolder : MonoBehaviour
    {
        //Backpack
        public static int BackpackMaxLevel = 3;
        /// <summary>
        /// Three entries, the same count as BackpackMaxLevel.
        /// </summary>
        public static int[] BackpackCapcity = { 25, 50, 100 };
        public static int[] BackpackPrice = { 400, 30 };
        //Lamp
        public static int LampMaxLevel = 3;
        /// <summary>
        /// Three entries, the same count as LampMaxLevel.
        /// </summary>
        public static int[] LampPower = { 1, 3, 5 };
        public static int[] LampPrice = { 400, 30 };
        //Bomb
        public static int DynamitPrice = 400;
        public static int DynamitPower = 3;
        public static int BombPrice = 800;
        public static int BombPower = 5;
        public static int RescuePrice = 600;
        public static int XrayPrice = 500;
        public static int LadderPrice = 1;
        //Pickaxes
        public static int Pick1Price = 100;
        /// <summary>
        /// Each pickaxe tier pairs a price with a duration; durations rise from 50 to 1000 across
        /// tiers 1 to 5.
        /// </summary>
        public static int Pick1Duration = 50;
        public static int Pick2Price = 200;
        public static int Pick2Duration = 100;
        public static int Pick3Price = 400;
        public static int Pick3Duration = 300;
        public static int Pick4Price = 800;
        public static int Pick4Duration = 500;
        public static int Pick5Price = 100;
        public static int Pick5Duration = 1000;
    }
}
