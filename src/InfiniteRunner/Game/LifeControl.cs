/*
 * Shows remaining lives as icons for the selected character. InitializeSlots shows only the slot
 * holder whose index equals the selected character and turns on the icon in each of its slots. It
 * also subscribes ModifyLife to the static collision event. Each event call then hides icons: a
 * count of 100 or more hides all of them, otherwise one slot picked from maxCollisions minus the
 * count.
 */
using UnityEngine;
using InfiniteRunner.Game;
using InfiniteRunner.Player;

namespace InfiniteRunner.Game
{
    public delegate void CollisionChanged(int numberOfCollision);

    public class LifeControl : MonoBehaviour
    {

        DataManager dataManager;
        GameManager gameManager;
        PlayerController playerController;

        public static LifeControl instance;

        public Transform[] lifeSlotsHolder;
        private Transform localLifeSlotsHolder;

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            gameManager = GameManager.instance;
            dataManager = DataManager.instance;
        }


        public void InitializeSlots()
        {
            dataManager = DataManager.instance;
            // Each call adds one more subscription, while RemoveEvent and OnDestroy remove one
            // each.
            onCollisionChanged += ModifyLife;

            playerController = PlayerController.instance;

            // If no index matches the selected character, localLifeSlotsHolder keeps its earlier
            // value, which is null on the first call.
            for (int i = 0; i < lifeSlotsHolder.Length; i++)
            {
                if (i == dataManager.GetSelectedCharacter())
                {
                    lifeSlotsHolder[i].gameObject.SetActive(true);
                    localLifeSlotsHolder = lifeSlotsHolder[i];

                }
                else
                {
                    lifeSlotsHolder[i].gameObject.SetActive(false);
                }
            }

            for (int i = 0; i < localLifeSlotsHolder.childCount; i++)
            {
                localLifeSlotsHolder.GetChild(i).GetChild(0).gameObject.SetActive(true);
            }
        }


        private void ModifyLife(int numberOfCollision)
        {
            // A count of 100 or more clears every life at once instead of a single slot.
            if (numberOfCollision >= 100)
            {
                for (int i = 0; i < localLifeSlotsHolder.childCount; i++)
                {
                    localLifeSlotsHolder.GetChild(i).GetChild(0).gameObject.SetActive(false);
                }
            }
            else
            {
                // Lives are removed from the last slot backward. With maxCollisions 3, counts 1, 2
                // and 3 hide children 2, 1 and 0. The result must stay within childCount.
                localLifeSlotsHolder.GetChild(playerController.maxCollisions - numberOfCollision).GetChild(0).gameObject.SetActive(false);
            }
        }

        public static event CollisionChanged onCollisionChanged;
        public static void TriggerCollisionChangedEvent(int collision)
        {
            if (onCollisionChanged != null)
            {
                onCollisionChanged(collision);
            }
        }


        
        public void RemoveEvent()
        {
            onCollisionChanged -= ModifyLife;
        }

        void OnDestroy()
        {
            onCollisionChanged -= ModifyLife;
        }
    }
}
