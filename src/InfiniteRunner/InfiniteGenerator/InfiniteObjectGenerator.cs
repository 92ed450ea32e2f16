/*
 * Only holds two static float distances, each starting at 0.
 */
using UnityEngine;

namespace InfiniteRunner.InfiniteGenerator
{
    public class InfiniteObjectGenerator : MonoBehaviour
    {
        public static float distanceRunPlayer;
        public static float distanceResetMultiplicator;
    }
}
