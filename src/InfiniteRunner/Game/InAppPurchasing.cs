/*
 * Links the Unibill store to the game. Start registers ready and purchase-complete handlers and
 * initialises the biller, but only if the inventory resource loads. When the store is ready, each
 * item's localized price and name are written onto the Pack whose name matches the item id, in
 * both pack containers. On a completed purchase, the item id selects an amount credited through
 * DataManager, then a static refresh event is raised and the purchase is recorded. OnDestroy
 * detaches both handlers.
 */
using Unibill;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using InfiniteRunner.Game;

namespace InfiniteRunner.Game
{
    /// <summary>
    /// Signature of the static refresh event, which carries no data; listeners reread totals
    /// themselves.
    /// </summary>
    public delegate void RefreshCoinsAndDiamonds();

    public class InAppPurchasing : MonoBehaviour
    {
        private Text connectingLabel;

        public Transform packs;
        public Transform packsRevive;

        DataManager dataManager;
             
        
        void Start()
        {
          
            InitializeUnibill();

        }

       

        private void InitializeUnibill()
        {
            // prevent a crash if unibill is started without having set up the inventory
            if (Resources.Load("unibillInventory.json") == null)
            {
                Debug.Log("You must define your purchasable inventory within the inventory editor!");
                return;
            }

            // Handlers are attached before Initialise so they are in place when Unibill reports
            // readiness or purchases.
            Unibiller.onBillerReady += onBillerReady;

            Unibiller.onPurchaseCompleteEvent += onPurchased;

            Unibiller.Initialise();

        }

        //This will be called when Unibill finishes starting up.
        public void onBillerReady(UnibillState state)
        {
            foreach (PurchasableItem pi in Unibiller.AllPurchasableItems)
            {

                // Every item id must name a child in both packs and packsRevive. The format drops
                // trailing zeros and appends the ISO code, so 1.50 becomes "1.5 USD".
                packs.FindChild(pi.Id).GetComponent<Pack>().price.text = pi.priceInLocalCurrency.ToString("#########.##") + " " + pi.isoCurrencySymbol;
                packs.FindChild(pi.Id).GetComponent<Pack>().label.text = pi.name;

                packsRevive.FindChild(pi.Id).GetComponent<Pack>().price.text = pi.priceInLocalCurrency.ToString("#########.##") + " " + pi.isoCurrencySymbol;
                packsRevive.FindChild(pi.Id).GetComponent<Pack>().label.text = pi.name;

            }
        }
       
        
        private void onPurchased(PurchaseEvent e)
        {
            // The DataManager instance is looked up at purchase time rather than in Start.
            dataManager = DataManager.instance;

            int coinsToAdjust = 0;

            // Coin packs pass true and diamond packs pass false to AdjustTotalCoins, and diamond
            // packs also set the revive flag. An unknown id credits nothing, yet the refresh and
            // purchase flag below still run.
            switch (e.PurchasedItem.Id)
            {
                case "com.prototyipeironwolverine.smallpackcoins":
                    coinsToAdjust = 11000;
                    dataManager.AdjustTotalCoins(coinsToAdjust, true);
                    break;
                case "com.prototyipeironwolverine.bigpackcoinss":
                    coinsToAdjust = 16000;
                    dataManager.AdjustTotalCoins(coinsToAdjust, true);
                    break;
                case "com.prototyipeironwolverine.smallpackdiamonds":
                    coinsToAdjust = 100;
                    GameManager.yesButtonForRevive = true;
                    dataManager.AdjustTotalCoins(coinsToAdjust, false);
                    break;
                case "com.prototyipeironwolverine.bigpackdiamonds":
                    coinsToAdjust = 300;
                    GameManager.yesButtonForRevive = true;
                    dataManager.AdjustTotalCoins(coinsToAdjust, false);
                    break;
            }

            TriggerRefreshCoinsAndDiamondsEvent();
            dataManager.SetPurchaseSomething();
                
                
        }

        
        void OnDestroy()
        {
            // unregister listeners again when this scene is exited, so that listeners
            // don't accumilate as the game switches between scenes.
            Unibiller.onBillerReady -= onBillerReady;

            Unibiller.onPurchaseCompleteEvent -= onPurchased;

            
        }


        public static event RefreshCoinsAndDiamonds onRefreshCoinsAndDiamonds;
        /// <summary>
        /// The event is static, so each subscriber must unsubscribe itself. With no subscribers,
        /// the call does nothing.
        /// </summary>
        public static void TriggerRefreshCoinsAndDiamondsEvent()
        {
            if (onRefreshCoinsAndDiamonds != null)
            {
                onRefreshCoinsAndDiamonds();
            }
        }
    }
}
