/*
 * Builds the menu scene. It makes a speaker and UIController as in the other scenes, and a coin
 * text shared by the purchase, coin-ad and shop components. It adds thirteen level buttons and the
 * coin and paid shops with the card prefabs they are given. A settings panel holds the sign-in,
 * account, volume and share controls, beside the rate and share panels. The Music object and the
 * debug panel are built only on an opening that finds no Music-tagged object.
 */
using UnityEngine;
using UnityEngine.UI;
using Make = Build;

// The "MainMenu" scene as the editor would lay it out: what the menu's scripts look up, wired as they expect.
static class MenuScene
{
    public static void Build()
    {
        var speaker = Make.Obj("Speaker", null, "AudioSpeaker").AddComponent<AudioSource>();
        speaker.clip = new AudioClip("tap", 0.1f);

        // kept from the first menu on (DontDestroyOnLoad): only the first opening has them
        if (GameObject.FindGameObjectWithTag("Music") == null)
        {
            var music = Make.Obj("Music", null, "Music");
            music.AddComponent<AudioSource>();
            var m = music.AddComponent<Music>();
            m.menuClips = Make.Clips("menu", 3, 120);
            m.inGameClips = Make.Clips("game", 3, 120);
            // The debug panel is made inside the same check, so it is built only alongside Music.
            Debugger();
        }

        // Continue, unlike Music, is made on every opening.
        Make.Obj("Continue", null, "Continue").AddComponent<Continue>();

        var canvas = Make.Obj("Canvas", null, "GameController");
        var ui = canvas.AddComponent<UIController>();
        ui.screenEffect = Make.Obj("Flash", canvas.transform).AddComponent<Animator>();
        ui.tapSound = speaker;

        // One CoinDisplay goes to IAPManager, CoinAD and Shop, so all three hold the same
        // component.
        var coins = Make.Text("Coins", canvas.transform).gameObject.AddComponent<CoinDisplay>();
        var iap = canvas.AddComponent<IAPManager>();
        iap.status = Make.Text("Status", canvas.transform);
        iap.coinDisplay = coins;
        canvas.AddComponent<CoinAD>().coinDisplay = coins;
        Make.Button("Free", canvas.transform, iap.Free, "Free");

        var levels = Make.Obj("Levels", canvas.transform);
        for (int i = 1; i <= 13; i++)
        {
            var label = i == 12 ? "Endless" : i == 13 ? "Demo" : i.ToString();
            // i runs 1 to 13 and becomes ContinueButton.level as is, not i - 1; buttons 12 and 13
            // read Endless and Demo, and the rest show their number.
            Make.Button("Level" + i, levels.transform, null, label).gameObject.AddComponent<ContinueButton>().level = i;
        }

        var shop = canvas.AddComponent<Shop>();
        shop.shopCardPrefab = ShopCardPrefab();
        shop.shipImgs = Make.Sprites("ship", 6);
        // ShopContents sits under a child object named Shop, while the Shop component itself is on
        // the canvas.
        shop.shopContents = Make.Obj("ShopContents", Make.Obj("Shop", canvas.transform).transform).transform;
        shop.coinDisplay = coins;
        iap.shop = shop;

        var paidShop = Make.Obj("PaidShop", canvas.transform).AddComponent<PaidShop>();
        paidShop.shopCardPrefab = PaidCardPrefab();
        paidShop.shopContents = Make.Obj("PaidContents", paidShop.transform).transform;

        // the sign-in button comes first: its Start hides the loading screen that the first opening shows
        var settings = Make.Obj("Settings", canvas.transform);
        var loading = Make.Obj("Loading", canvas.transform);
        var loadingText = Make.Text("LoadingText", loading.transform);
        loading.SetActive(false);
        var signIn = Make.Button("SignIn", settings.transform).gameObject.AddComponent<GoogleSignIn>();
        signIn.sprites = Make.Sprites("signIn", 4);
        // The loading object and its text go to both the sign-in button and GoogleService, and the
        // object starts inactive.
        signIn.loadingScreen = loading;
        signIn.displayTxt = loadingText;

        var google = Make.Obj("GooglePlay", canvas.transform).AddComponent<GoogleService>();
        google.loadingScreen = loading;
        google.displayTxt = loadingText;
        google.RateMe = Make.Obj("RateMe", canvas.transform);
        Make.Text("RateMeText", google.RateMe.transform, "Enjoying Cosmic Strike? Rate us!");
        Make.Button("Rate", google.RateMe.transform, google.Rate, "Rate");
        // RateMe and ShareMe are built hidden, with their buttons bound to GoogleService's Rate
        // and Share.
        google.RateMe.SetActive(false);
        google.ShareMe = Make.Obj("ShareMe", canvas.transform);
        Make.Text("ShareMeText", google.ShareMe.transform, "Share Cosmic Strike with your friends!");
        Make.Button("Share", google.ShareMe.transform, google.Share, "Share");
        google.ShareMe.SetActive(false);
        Make.Button("ChangeAccount", settings.transform, google.ChangeAccount, "Change account");
        Make.Button("Achievements", canvas.transform, google.Achivement, "Achievements");
        Make.Button("Leaderboard", canvas.transform, google.Leaderboard, "Leaderboard");

        var s = settings.AddComponent<Settings>();
        s.slider = new Slider[]
        {
            Make.Slider("MusicVolume", settings.transform),
            Make.Slider("EffectVolume", settings.transform),
            Make.Slider("ScreenEffect", settings.transform),
            Make.Slider("Vibration", settings.transform),
        };
        // The chained assignment makes only the screen effect and vibration sliders
        // whole-numbered; the two volume sliders stay continuous, with Make.Slider's default max
        // of 1.
        s.slider[2].wholeNumbers = s.slider[3].wholeNumbers = true;
        Make.Button("Track", settings.transform, s.ChangeTrack, "Track");

        var share = Make.Button("ShareGame", settings.transform, null, "Share").gameObject.AddComponent<ShareGame>();
        // The listener is bound after AddComponent, because Make.Button runs before the ShareGame
        // component it would need exists.
        share.GetComponent<Button>().onClick.AddListener(share.Share);
        share.subject = "Cosmic Strike";
        share.ShareMessage = "Play Cosmic Strike!";
        share.url = "https://play.google.com/store/apps/details?id=com.example.cosmicstrike";
        share.text = Make.Text("Sdk", settings.transform);
        share.a = google.ShareMe;
    }

    // a ship card: the poster, the texts ShopCard fills, its buy button and the two notes it shows
    static GameObject ShopCardPrefab()
    {
        var card = Make.Prefab("Ship");
        card.AddComponent<Numbered>();
        var c = card.AddComponent<ShopCard>();
        c.poster = Make.Image("Poster", card.transform);
        c.title = Make.Text("Title", card.transform);
        c.title2 = Make.Text("Caption", card.transform);
        c.story = Make.Text("Story", card.transform);
        c.special = Make.Text("Special", card.transform);
        c.super = Make.Text("Super", card.transform);
        c.priceTxt = Make.Text("Price", card.transform);
        c.buy = Make.Button("Buy", card.transform, null, "Buy");
        c.confirmation = Make.Text("Confirm", card.transform).gameObject;
        c.confirmation.SetActive(false);
        c.equipment = Make.Text("Equipped", card.transform).gameObject;
        c.equipment.SetActive(false);
        return card;
    }

    // a paid card: PaidShopCard reaches into its face, child 1: the premium perks at 2, the free link at 8
    static GameObject PaidCardPrefab()
    {
        var card = Make.Prefab("Paid");
        card.AddComponent<Numbered>();
        var c = card.AddComponent<PaidShopCard>();
        // PaidBack must stay the first child so that the face is child 1.
        Make.Image("PaidBack", card.transform);
        var face = Make.Obj("PaidFace", card.transform).transform;
        c.header = Make.Text("Header", face);
        c.subheader = Make.Text("Subheader", face);
        // Creation order fixes the face's sibling indices: Header 0, Subheader 1, Perks 2, Pay 3,
        // Thanks 4, Coin 5, Frame 6, Glow 7, Free 8. Adding or moving a child here shifts what
        // PaidShopCard reads.
        Make.Text("Perks", face, "+AD-Free+\nRevive\nContinue\nStartingPowerUp\n\n+New+\nTroops\nBoss\n\n+Endless Mode+").gameObject.SetActive(false);
        c.buy = Make.Button("Pay", face, null, "Buy");
        c.thanks = Make.Text("Thanks", face);
        Make.Image("Coin", face);
        Make.Image("Frame", face);
        Make.Image("Glow", face);
        Make.Button("Free", face, null, "Free").gameObject.SetActive(false);
        return card;
    }

    // the debug panel CloudDebugger reads: texts 0-2 and 5 of its child 0
    static void Debugger()
    {
        var panel = Make.Obj("Debug", Make.Obj("CloudDebugger").transform).transform;
        Make.Text("CloudDatabase", panel);
        Make.Text("CloudStatus", panel);
        Make.Text("CloudAction", panel);
        // The two plain objects fill indices 3 and 4, so VibrationDebug lands at index 5.
        Make.Obj("DebugLine", panel);
        Make.Obj("DebugLine2", panel);
        Make.Text("VibrationDebug", panel);
        // CloudDebugger goes on the outer object, the panel's parent, once all of the panel's
        // children exist.
        panel.parent.gameObject.AddComponent<CloudDebugger>();
    }
}

// The editor names every object; cards the shops make at run time would all share names, so each
// object of a card gets the card's place in the list after its name (Buy3, Price3, Pay2, Thanks2).
class Numbered : MonoBehaviour
{
    void Awake()
    {
        // The suffix is read once in Awake, so a card moved afterwards keeps the index it woke
        // with.
        Number(transform, transform.GetSiblingIndex().ToString());
    }

    static void Number(Transform t, string n)
    {
        // The card itself is renamed before its children, and every descendant gets the card's
        // index, not its own.
        t.gameObject.name += n;
        for (int i = 0; i < t.childCount; i++) Number(t.GetChild(i), n);
    }
}
