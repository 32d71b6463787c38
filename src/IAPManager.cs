/*
 * Connects the game to Unity IAP: it registers six non-consumable premium bundles and three
 * consumable coin packs, and it starts store initialization only while the static store controller
 * is still unset. Controller and extension provider are static, so they outlive scene reloads, and
 * later instances skip initialization. Buy requests pass network, sign-in and cloud-save checks,
 * then either start a store purchase or retry once a second while the store is still connecting.
 * The store then calls ProcessPurchase, which checks the receipt, writes rewards to both
 * PlayerPrefs and CloudSave, refreshes the coin and premium UI and reloads the main menu scene.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Implements IStoreListener so that UnityPurchasing.Initialize can call back OnInitialized,
/// OnInitializeFailed, ProcessPurchase and OnPurchaseFailed on this instance.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{

    /// <summary>
    /// Each product id is used twice: it is registered with the configuration builder and it is
    /// compared ordinally in ProcessPurchase to choose the reward, so the registered and matched
    /// ids stay in step through these fields.
    /// </summary>
    public static string product_Premium = "buy_premium";
    public static string product_Premium2 = "buy_premium2";
    public static string product_Premium3 = "buy_premium3";
    public static string product_Premium4 = "buy_premium4";
    public static string product_Premium5 = "buy_premium5";
    public static string product_Premium6 = "buy_premium6";

    /// <summary>
    /// Coin packs are registered as Consumable, so they can be bought again. Each grant adds the
    /// amount in its field name to both the local and the cloud balance.
    /// </summary>
    public static string product_2000C = "buy_2000c";
    public static string product_5000C = "buy_5000c";
    public static string product_10000C = "buy_10000c";

    /// <summary>
    /// Set only in OnInitialized. IsInitialized needs it and the controller to be non-null
    /// together.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Shared feedback line: every check, retry, failure and success in this class reports through
    /// this text.
    /// </summary>
    public Text status;
    public Text receiptPanel;
    public Shop shop;
    public CoinDisplay coinDisplay;
    public CoinMultiplier coinMultiplier;
    public Premium premiumCard;

    /// <summary>
    /// retrying blocks new BuyPremium calls while a delayed retry is pending, and retryCount limits
    /// how many retries run. ResetRetryCount clears both.
    /// </summary>
    bool retrying = false;
    int retryCount = 0;
    /// <summary>
    /// Static with a private setter, so other classes can read the controller but only
    /// OnInitialized assigns it. Because it is static, it stays set after SceneManager.LoadScene
    /// replaces this object.
    /// </summary>
    public static IStoreController m_StoreController { get; private set; }

    /// <summary>
    /// Set only when BuyProductID reaches an initialized store. RetryPurchase buys this id again.
    /// </summary>
    string currentPurchase;

    private void Start()
    {
        // A controller left over from an earlier instance means the store is already up, so
        // initialization is not started a second time.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    /// <summary>
    /// One-shot latch for Update: the prices are loaded on the first frame the controller exists
    /// and never again for this instance.
    /// </summary>
    bool f = false;

    private void Update()
    {
        if (!f)
        {
            // Polled each frame because initialization finishes asynchronously. The price loaders
            // are only called once the store controller exists.
            if (m_StoreController != null)
            {
                f = true;
                Premium.LoadPrices();
                PaidShop.LoadPrices();
            }
        }
    }

    public void InitializePurchasing()
    {
        // Returns early when both store objects are already present, so calling this again does
        // not register products twice.
        if (IsInitialized())
        {
            return;
        }

        // Products must be added before UnityPurchasing.Initialize, since the store is configured
        // from this builder.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(product_Premium, ProductType.NonConsumable);
        builder.AddProduct(product_Premium2, ProductType.NonConsumable);
        builder.AddProduct(product_Premium3, ProductType.NonConsumable);
        builder.AddProduct(product_Premium4, ProductType.NonConsumable);
        builder.AddProduct(product_Premium5, ProductType.NonConsumable);
        builder.AddProduct(product_Premium6, ProductType.NonConsumable);

        builder.AddProduct(product_2000C, ProductType.Consumable);
        builder.AddProduct(product_5000C, ProductType.Consumable);
        builder.AddProduct(product_10000C, ProductType.Consumable);

        // Asynchronous: the result arrives later through OnInitialized or OnInitializeFailed, not
        // from this call.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Returns true when any non-null receipt's productID exactly equals productId, using ordinal
    /// comparison. A null array, an empty array or an array of null entries gives false.
    /// </summary>
    private static bool ReceiptContainsProduct(IPurchaseReceipt[] receipts, string productId)
    {
        if (receipts == null)
            return false;
        foreach (IPurchaseReceipt receipt in receipts)
        {
            if (receipt != null && String.Equals(receipt.productID, productId, StringComparison.Ordinal))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Entry point for UI buttons. It does nothing offline or while a retry is pending, so repeated
    /// taps during the retry loop do not start a second loop.
    /// </summary>
    public void BuyPremium(string str)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (!retrying)
            {
                BuyProductID(str);
            }
        }
    }

    /// <summary>
    /// Invoked by name from BuyProductID after one second. It runs the full purchase checks again
    /// for currentPurchase.
    /// </summary>
    private void RetryPurchase()
    {
        BuyProductID(currentPurchase);
    }

    public void ResetRetryCount()
    {
        retryCount = 0;
        retrying = false;
    }

    /// <summary>
    /// Checks run in order (network, platform sign-in, cloud save, store state), and only the first
    /// failing one is shown. A purchase starts only when all pass and the product is known and
    /// available.
    /// </summary>
    public void BuyProductID(string productId)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            status.text = "<color=red>No Connection!</color>";
            return;
        }
        if (!Social.localUser.authenticated)
        {
            status.text = "<color=red>Login required!</color>";
            return;
        }
        if (!CloudSave.IsCloudActive)
        {
            status.text = "<color=red>Cloud Error!</color>";
            return;
        }
        if (IsInitialized())
        {
            currentPurchase = productId;
            // WithID returns null for an id that was not registered, which falls into the
            // invalid-product branch below.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                // The outcome arrives later through ProcessPurchase or OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                status.text = "<color=red>INVALID PRODUCT</color>";
            }
        }
        else
        {
            // Trace: retryCount values 0 through 10 each schedule one retry and increment, so up
            // to eleven one-second retries run. The next call, with retryCount at 11, reports the
            // failure and resets the counter to 0.
            if (retryCount <= 10)
            {
                status.text = "Connecting Store...";
                // Invoke looks the method up by its string name, so renaming RetryPurchase would
                // stop the retry without a compile error.
                Invoke("RetryPurchase", 1f);
                retrying = true;
                retryCount++;
            }
            else
            {
                status.text = "<color=red>Cannot connect to store</color>";
                ResetRetryCount();
            }
        }
    }

    /// <summary>
    /// Storing both objects here is what makes IsInitialized true and lets Update load the prices.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    /// <summary>
    /// Only the status text changes. A later BuyProductID call then goes through the retry branch,
    /// because the store is still uninitialized.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        status.text = "<color=red>Cannot connect to store</color>";
    }

    /// <summary>
    /// Called by Unity IAP for each completed purchase. It picks one branch by the product's
    /// definition id, validates the receipt in that branch, and grants the bundle only when
    /// validation passes.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Starts true, so an unmatched product id leaves it unchanged, and the else branch alone
        // sets the error text.
        bool validPurchase = true;

        // Runs before any branch, so it runs for valid and invalid purchases alike.
        ConfirmPendingPurchase(args.purchasedProduct);
        // Set before validation. It is overwritten below when the purchase is invalid or unknown.
        status.text = "Good Luck Have Fun!";

        //All product available to purchase
        if (String.Equals(args.purchasedProduct.definition.id, product_Premium, StringComparison.Ordinal))
        {
            try
            {
                // On Google Play, result has a single product ID.
                // On Apple stores, receipts contain multiple products.
                var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), null, Application.identifier);
                // On Google Play, result will have a single product Id.
                // On Apple stores receipts contain multiple products.
                IPurchaseReceipt[] result = validator.Validate(args.purchasedProduct.receipt);
                // The receipt is matched against storeSpecificId rather than the game's product
                // id, because the validated receipts carry store-side ids.
                validPurchase = ReceiptContainsProduct(result, args.purchasedProduct.definition.storeSpecificId);

            }
            catch (IAPSecurityException)
            {
                // A receipt that fails validation throws IAPSecurityException. It is treated the
                // same as a receipt that does not list the product.
                validPurchase = false;
            }
            if (validPurchase)
            {
                // Each premium grant is written twice: to PlayerPrefs for local reads and through
                // CloudSave. The same value goes to premiumStatus and CloudSave.SetPremium, and
                // ships 1 and 2 go into both.
                PlayerPrefs.SetInt("premiumStatus", 41253);
                PlayerPrefs.SetInt("Ship1", 1);
                PlayerPrefs.SetInt("Ship2", 1);
                int[] s = new int[] { 1, 2 };
                CloudSave.SetShip(s, true);
                CloudSave.SetPremium(41253);
                PlayerPrefs.SetInt("SecondaryShip", 1);
                PlayerPrefs.SetInt("ThirdShip", 2);
                // Runs after the ship keys are written, so the shop card at index 1 is equipped
                // with the new ownership already stored.
                shop.shopCards[1].SetEquip();
                Social.ReportProgress("ACHIEVEMENT_BEGINNER_ID", 100.0f, (bool success) => { });
            }
        }

        else if (String.Equals(args.purchasedProduct.definition.id, product_2000C, StringComparison.Ordinal))
        {
            try
            {
                // On Google Play, result has a single product ID.
                // On Apple stores, receipts contain multiple products.
                var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), null, Application.identifier);
                // On Google Play, result will have a single product Id.
                // On Apple stores receipts contain multiple products.
                IPurchaseReceipt[] result = validator.Validate(args.purchasedProduct.receipt);
                validPurchase = ReceiptContainsProduct(result, args.purchasedProduct.definition.storeSpecificId);

            }
            catch (IAPSecurityException)
            {
                validPurchase = false;
            }
            if (validPurchase)
            {
                CloudSave.AddCoins(2000);
                // Local balance update. For example, a stored Coins of 1500 becomes 3500, and a
                // missing key is read as 0, giving 2000.
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 2000);
            }
        }

        else if (String.Equals(args.purchasedProduct.definition.id, product_5000C, StringComparison.Ordinal))
        {
            try
            {
                // On Google Play, result has a single product ID.
                // On Apple stores, receipts contain multiple products.
                var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), null, Application.identifier);
                // On Google Play, result will have a single product Id.
                // On Apple stores receipts contain multiple products.
                IPurchaseReceipt[] result = validator.Validate(args.purchasedProduct.receipt);
                validPurchase = ReceiptContainsProduct(result, args.purchasedProduct.definition.storeSpecificId);

            }
            catch (IAPSecurityException)
            {
                validPurchase = false;
            }
            if (validPurchase)
            {
                CloudSave.AddCoins(5000);
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 5000);
            }
        }

        else if (String.Equals(args.purchasedProduct.definition.id, product_10000C, StringComparison.Ordinal))
        {
            try
            {
                // On Google Play, result has a single product ID.
                // On Apple stores, receipts contain multiple products.
                var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), null, Application.identifier);
                // On Google Play, result will have a single product Id.
                // On Apple stores receipts contain multiple products.
                IPurchaseReceipt[] result = validator.Validate(args.purchasedProduct.receipt);
                validPurchase = ReceiptContainsProduct(result, args.purchasedProduct.definition.storeSpecificId);

            }
            catch (IAPSecurityException)
            {
                validPurchase = false;
            }
            if (validPurchase)
            {
                CloudSave.AddCoins(10000);
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 10000);
            }
        }

        else if (String.Equals(args.purchasedProduct.definition.id, product_Premium2, StringComparison.Ordinal))
        {
            try
            {
                // On Google Play, result has a single product ID.
                // On Apple stores, receipts contain multiple products.
                var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), null, Application.identifier);
                // On Google Play, result will have a single product Id.
                // On Apple stores receipts contain multiple products.
                IPurchaseReceipt[] result = validator.Validate(args.purchasedProduct.receipt);
                validPurchase = ReceiptContainsProduct(result, args.purchasedProduct.definition.storeSpecificId);

            }
            catch (IAPSecurityException)
            {
                validPurchase = false;
            }
            if (validPurchase)
            {
                PlayerPrefs.SetInt("premiumStatus", 41253);
                PlayerPrefs.SetInt("Ship1", 1);
                PlayerPrefs.SetInt("Ship2", 1);
                int[] s = new int[] { 1, 2 };
                CloudSave.SetShip(s, true);
                CloudSave.SetPremium(41253);
                PlayerPrefs.SetInt("SecondaryShip", 1);
                PlayerPrefs.SetInt("ThirdShip", 2);
                Social.ReportProgress("ACHIEVEMENT_BEGINNER_ID", 100.0f, (bool success) => { });

                // This bundle grants everything the first premium product grants, plus a
                // multiplier of 1 and 2000 coins, each added both in the cloud and locally.
                CloudSave.AddCoinMultiplier(1f);
                CloudSave.AddCoins(2000);
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 2000);
                // GetFloat returns 0 for a missing key, so a first purchase stores 1. An existing
                // 1.5 would become 2.5.
                PlayerPrefs.SetFloat("CoinMultiplier", PlayerPrefs.GetFloat("CoinMultiplier") + 1f);

                shop.shopCards[1].SetEquip();
            }
        }

        else if (String.Equals(args.purchasedProduct.definition.id, product_Premium3, StringComparison.Ordinal))
        {
            try
            {
                // On Google Play, result has a single product ID.
                // On Apple stores, receipts contain multiple products.
                var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), null, Application.identifier);
                // On Google Play, result will have a single product Id.
                // On Apple stores receipts contain multiple products.
                IPurchaseReceipt[] result = validator.Validate(args.purchasedProduct.receipt);
                validPurchase = ReceiptContainsProduct(result, args.purchasedProduct.definition.storeSpecificId);

            }
            catch (IAPSecurityException)
            {
                validPurchase = false;
            }

            if (validPurchase)
            {
                PlayerPrefs.SetInt("premiumStatus", 41253);
                PlayerPrefs.SetInt("Ship1", 1);
                PlayerPrefs.SetInt("Ship2", 1);
                int[] s = new int[] { 1, 2 };
                CloudSave.SetShip(s, true);
                CloudSave.SetPremium(41253);
                PlayerPrefs.SetInt("SecondaryShip", 1);
                PlayerPrefs.SetInt("ThirdShip", 2);
                Social.ReportProgress("ACHIEVEMENT_BEGINNER_ID", 100.0f, (bool success) => { });
                // This bundle grants the premium unlocks plus 5000 coins, with no multiplier.
                CloudSave.AddCoins(5000);
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 5000);

                shop.shopCards[1].SetEquip();
            }
        }

        else if (String.Equals(args.purchasedProduct.definition.id, product_Premium4, StringComparison.Ordinal))
        {
            try
            {
                // On Google Play, result has a single product ID.
                // On Apple stores, receipts contain multiple products.
                var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), null, Application.identifier);
                // On Google Play, result will have a single product Id.
                // On Apple stores receipts contain multiple products.
                IPurchaseReceipt[] result = validator.Validate(args.purchasedProduct.receipt);
                validPurchase = ReceiptContainsProduct(result, args.purchasedProduct.definition.storeSpecificId);

            }
            catch (IAPSecurityException)
            {
                validPurchase = false;
            }

            if (validPurchase)
            {
                PlayerPrefs.SetInt("premiumStatus", 41253);
                PlayerPrefs.SetInt("Ship1", 1);
                PlayerPrefs.SetInt("Ship2", 1);
                int[] s = new int[] { 1, 2 };
                CloudSave.SetShip(s, true);
                CloudSave.SetPremium(41253);
                PlayerPrefs.SetInt("SecondaryShip", 1);
                PlayerPrefs.SetInt("ThirdShip", 2);
                Social.ReportProgress("ACHIEVEMENT_BEGINNER_ID", 100.0f, (bool success) => { });

                shop.shopCards[1].SetEquip();

                // This bundle grants the premium unlocks plus a multiplier of 3 and no coins.
                CloudSave.AddCoinMultiplier(3f);
                PlayerPrefs.SetFloat("CoinMultiplier", PlayerPrefs.GetFloat("CoinMultiplier") + 3f);
            }
        }

        else if (String.Equals(args.purchasedProduct.definition.id, product_Premium5, StringComparison.Ordinal))
        {
            try
            {
                // On Google Play, result has a single product ID.
                // On Apple stores, receipts contain multiple products.
                var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), null, Application.identifier);
                // On Google Play, result will have a single product Id.
                // On Apple stores receipts contain multiple products.
                IPurchaseReceipt[] result = validator.Validate(args.purchasedProduct.receipt);
                validPurchase = ReceiptContainsProduct(result, args.purchasedProduct.definition.storeSpecificId);

            }
            catch (IAPSecurityException)
            {
                validPurchase = false;
            }

            if (validPurchase)
            {
                PlayerPrefs.SetInt("premiumStatus", 41253);
                PlayerPrefs.SetInt("Ship1", 1);
                PlayerPrefs.SetInt("Ship2", 1);
                int[] s = new int[] { 1, 2 };
                CloudSave.SetShip(s, true);
                CloudSave.SetPremium(41253);
                PlayerPrefs.SetInt("SecondaryShip", 1);
                PlayerPrefs.SetInt("ThirdShip", 2);
                Social.ReportProgress("ACHIEVEMENT_BEGINNER_ID", 100.0f, (bool success) => { });

                shop.shopCards[1].SetEquip();
                // This bundle grants the premium unlocks plus a multiplier of 4 and 5000 coins.
                CloudSave.AddCoinMultiplier(4f);
                CloudSave.AddCoins(5000);
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 5000);
                PlayerPrefs.SetFloat("CoinMultiplier", PlayerPrefs.GetFloat("CoinMultiplier") + 4f);
            }
        }

        else if (String.Equals(args.purchasedProduct.definition.id, product_Premium6, StringComparison.Ordinal))
        {
            try
            {
                // On Google Play, result has a single product ID.
                // On Apple stores, receipts contain multiple products.
                var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), null, Application.identifier);
                // On Google Play, result will have a single product Id.
                // On Apple stores receipts contain multiple products.
                IPurchaseReceipt[] result = validator.Validate(args.purchasedProduct.receipt);
                validPurchase = ReceiptContainsProduct(result, args.purchasedProduct.definition.storeSpecificId);

            }
            catch (IAPSecurityException)
            {
                validPurchase = false;
            }

            if (validPurchase)
            {
                PlayerPrefs.SetInt("premiumStatus", 41253);
                PlayerPrefs.SetInt("Ship1", 1);
                PlayerPrefs.SetInt("Ship2", 1);
                int[] s = new int[] { 1, 2 };
                CloudSave.SetShip(s, true);
                CloudSave.SetPremium(41253);
                PlayerPrefs.SetInt("SecondaryShip", 1);
                PlayerPrefs.SetInt("ThirdShip", 2);
                Social.ReportProgress("ACHIEVEMENT_BEGINNER_ID", 100.0f, (bool success) => { });

                shop.shopCards[1].SetEquip();
                // This bundle grants the premium unlocks plus a multiplier of 2 and 6000 coins.
                CloudSave.AddCoinMultiplier(2f);
                CloudSave.AddCoins(6000);
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 6000);
                PlayerPrefs.SetFloat("CoinMultiplier", PlayerPrefs.GetFloat("CoinMultiplier") + 2f);
            }
        }

        else
        {
            // Reached for any id not listed above. Nothing is granted.
            status.text = "<color=red>Invalid Purchase!</color>";
        }

        // Replaces the success text set earlier whenever a matched branch rejected the receipt.
        if (!validPurchase) status.text = "<color=red>Invalid Purchase!</color>";
        // The UI is refreshed from PlayerPrefs after every branch, including rejected ones, so it
        // shows the locally stored totals.
        coinDisplay.UpdateDisplay(PlayerPrefs.GetInt("Coins").ToString());
        coinMultiplier.SetPrice();
        // premiumCard may be left unassigned, so it is only refreshed when present.
        if (premiumCard != null)
            premiumCard.SetupDisplay();
        // Loading MainMenu replaces the current scene. The static store controller survives, and
        // the next IAPManager skips initialization.
        SceneManager.LoadScene("MainMenu");
        // Return a flag indicating wither this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Logs the store-specific id and reason, and shows a generic failure to the player. Nothing is
    /// granted or stored.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(String.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        status.text = "<color=red>Purchase failed!</color>";
    }

    public void OnPurchaseSucceeded(string storeSpecificId, string receipt, string transactionIdentifier)
    {
    }

    public void FinishTransaction(Product product, string transactionId)
    {
    }

    public void ConfirmPendingPurchase(Product product)
    {
    }

    /// <summary>
    /// Hands a fixed web address to Application.OpenURL, which opens it outside the game.
    /// </summary>
    public void Free()
    {
        Application.OpenURL("https://www.studio.example/homepage/cosmic-strike");
    }
}
