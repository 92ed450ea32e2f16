/*
 * Picks a floor material from the distance the player has run, once, when the object wakes. The
 * distance is compared with bands shifted by distanceResetMultiplicator, and the chosen material
 * goes to every listed floor renderer.
 */
using UnityEngine;
using InfiniteRunner.InfiniteGenerator;

namespace InfiniteRunner.InfiniteGenerator
{
    public class ChangeFloorOnStartup : MonoBehaviour
    {
        public MeshRenderer[] floorRenderer;
        public Material[] materialFloor;
        int currentMaterial = 0;

        void Awake()
        {
            // The bands above the offset are 0–200, 200–400, 400–800, 800–1500 and 1500–2500,
            // mapped to materials 0 to 4. Past 2500, material 0 is used again. Bounds are
            // exclusive, so a distance exactly on a boundary, or at or below the offset, keeps the
            // default 0. For example, with an offset of 1000, a distance of 1350 is 350 above it
            // and selects material 1.
            if (InfiniteObjectGenerator.distanceRunPlayer > (0 + InfiniteObjectGenerator.distanceResetMultiplicator) && InfiniteObjectGenerator.distanceRunPlayer < 200 + InfiniteObjectGenerator.distanceResetMultiplicator)
            {
                currentMaterial = 0;
            }
            if (InfiniteObjectGenerator.distanceRunPlayer > (200 + InfiniteObjectGenerator.distanceResetMultiplicator) && InfiniteObjectGenerator.distanceRunPlayer < 400 + InfiniteObjectGenerator.distanceResetMultiplicator)
            {
                currentMaterial = 1;
            }
            if (InfiniteObjectGenerator.distanceRunPlayer > (400 + InfiniteObjectGenerator.distanceResetMultiplicator) && InfiniteObjectGenerator.distanceRunPlayer < 800 + InfiniteObjectGenerator.distanceResetMultiplicator)
            {
                currentMaterial = 2;
            }
            if (InfiniteObjectGenerator.distanceRunPlayer > (800 + InfiniteObjectGenerator.distanceResetMultiplicator) && InfiniteObjectGenerator.distanceRunPlayer < 1500 + InfiniteObjectGenerator.distanceResetMultiplicator)
            {
                currentMaterial = 3;
            }
            if (InfiniteObjectGenerator.distanceRunPlayer > (1500 + InfiniteObjectGenerator.distanceResetMultiplicator) && InfiniteObjectGenerator.distanceRunPlayer < 2500 + InfiniteObjectGenerator.distanceResetMultiplicator)
            {
                currentMaterial = 4;
            }
            if (InfiniteObjectGenerator.distanceRunPlayer > (2500 + InfiniteObjectGenerator.distanceResetMultiplicator))
            {
                currentMaterial = 0;
            }

            for (int i = 0; i < floorRenderer.Length; i++)
            {
                // materialFloor needs at least five entries. Assigning .material gives each
                // renderer its own material instance.
                floorRenderer[i].material = materialFloor[currentMaterial];
            }
        }
    }
}
