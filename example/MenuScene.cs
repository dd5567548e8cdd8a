using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene 0, the main menu. Panels are children of "Canvas"; every back button calls back().
    /// </summary>
    static void Menu()
    {
        // Prices are keyed by product id and are in place before any object of the scene exists.
        UnityPurchasing.prices["plane_blue"] = "$0.99";
        UnityPurchasing.prices["plane_red"] = "$1.99";
        UnityPurchasing.prices["plane_green"] = "$2.99";
        UnityPurchasing.prices["plane_black"] = "$3.99";

        GameObject cam = Obj("Main Camera", null, typeof(Camera), typeof(AudioSource), typeof(MusicController));
        cam.tag = "MainCamera";
        cam.GetComponent<AudioSource>().clip = new AudioClip("menuMusic");
        // MusicController turns the music on at Start when it is not switched off.
        cam.GetComponent<AudioSource>().enabled = false;

        // The menu script and the store script share one object, so shop buttons and menu buttons
        // reach both from here.
        GameObject menuObject = Obj("Menu", null, typeof(LoadSceneOnClick), typeof(IAPManager));
        LoadSceneOnClick menu = menuObject.GetComponent<LoadSceneOnClick>();
        IAPManager iap = menuObject.GetComponent<IAPManager>();
        GameObject canvas = Ui("Canvas", null);

        GameObject main = menu.mainPanel = Ui("mainPanel", canvas, typeof(Animator));
        menu.highScore = Label(main, "highScore");
        menu.scoreStar = Label(main, "scoreStar");
        // The carousel keeps every plane off screen at y 1000 until Start or a scroll shows one.
        menu.redp = At(Btn(main, "redp", menu.UpgradeButtonRed), 0, 1000);
        menu.bluep = At(Btn(main, "bluep", menu.UpgradeButtonBlue), 0, 1000);
        menu.enemyp = At(Btn(main, "enemyp", menu.UpgradeButtonEnemy), 0, 1000);
        menu.greenp = At(Btn(main, "greenp", menu.UpgradeButtonGreen), 0, 1000);
        menu.blackp = At(Btn(main, "blackp", menu.UpgradeButtonBlack), 0, 1000);
        Btn(main, "leftBtn", menu.scrollLeft);
        Btn(main, "rightBtn", menu.scrollRight);
        menu.playBtn = Btn(main, "playBtn", menu.loadScene);
        // Each toggle pair starts with its second button hidden: soundBtn calls muteAudio, and
        // muteBtn calls unmuteAudio.
        menu.unlockButtonBig = Hide(Btn(main, "unlockButtonBig", menu.UnlockButtonBigFunction));
        Btn(main, "multiplayerBtn", menu.Multiplayer);
        Btn(main, "missionsBtn", menu.missionButton);
        Btn(main, "shopBtn", menu.IAP);
        Btn(main, "starsAdBtn", menu.ShowAdsPanelForStars);
        Btn(main, "controlsBtn", menu.ControlsPanel);
        Btn(main, "creditsBtn", menu.Credits);
        Btn(main, "aboutBtn", menu.about);
        Btn(main, "soundBtn", menu.muteAudio);
        menu.muteBtn = Hide(Btn(main, "muteBtn", menu.unmuteAudio));
        Btn(main, "musicBtn", menu.musicOff);
        menu.musicOffBtn = Hide(Btn(main, "musicOffBtn", menu.musicOn));
        Btn(main, "moreGamesBtn", menu.MoreGames);
        Btn(main, "facebookBtn", menu.facebookCall);
        Btn(main, "twitterBtn", menu.twitterCall);

        // Every panel except the main one is built hidden.
        GameObject missions = menu.missionsPanel = Hide(Ui("missionsPanel", canvas));
        menu.missionSetText = Label(missions, "missionSetText");
        menu.missionsPanelText1 = Label(missions, "missionsPanelText1");
        menu.missionsPanelText2 = Label(missions, "missionsPanelText2");
        menu.missionsPanelText3 = Label(missions, "missionsPanelText3");
        // The three check marks share the checkMark sprite and start hidden.
        menu.check1 = Hide(Picture(missions, "check1", "checkMark"));
        menu.check2 = Hide(Picture(missions, "check2", "checkMark"));
        menu.check3 = Hide(Picture(missions, "check3", "checkMark"));
        menu.skip1 = Btn(missions, "skip1", menu.ShowAdsPanelForMission1);
        menu.skip2 = Btn(missions, "skip2", menu.ShowAdsPanelForMission2);
        menu.skip3 = Btn(missions, "skip3", menu.ShowAdsPanelForMission3);
        Btn(missions, "missionsBack", menu.back);

        // Shop entries: child 0 is the buy control, child 1 the price label.
        GameObject shop = menu.iapPanel = Hide(Ui("iapPanel", canvas));
        // ShopEntry adds the buy button before the price label, which gives the child order noted
        // above.
        menu.bluePlaneShop = ShopEntry(shop, "bluePlaneShop", "buyBlue", iap.BuyPlaneBlue);
        menu.redPlaneShop = ShopEntry(shop, "redPlaneShop", "buyRed", iap.BuyPlaneRed);
        menu.greenPlaneShop = ShopEntry(shop, "greenPlaneShop", "buyGreen", iap.BuyPlaneGreen);
        menu.blackPlaneShop = ShopEntry(shop, "blackPlaneShop", "buyBlack", iap.BuyPlaneBlack);
        Btn(shop, "shopBack", menu.back);

        // The error panel's children by index: 0 plane image, 4 buy button, 5 price text.
        GameObject error = menu.errorPanel = Hide(Ui("errorPanel", canvas));
        // Build order sets the child indices. A child added before errorBuy or errorPrice would
        // move them off 4 and 5.
        Picture(error, "errorPlane", "blank");
        Label(error, "errorText", "Not enough stars");
        Btn(error, "errorStarsAd", menu.ShowAdsPanelForStars);
        Btn(error, "errorBack", menu.AdBack);
        // Its sprite is named buyButton, not after the object.
        Ui("errorBuy", error, typeof(Image), typeof(Button)).GetComponent<Image>().sprite = new Sprite("buyButton");
        Label(error, "errorPrice");

        GameObject ads = menu.adPanel = Hide(Ui("adPanel", canvas));
        menu.adsPanelText = Label(ads, "adsPanelText");
        menu.okAd = Btn(ads, "okAd", menu.ShowRewardedAd);
        menu.adBack = Btn(ads, "adBack", menu.AdBack);

        GameObject upgrade = menu.upgradePanel = Hide(Ui("upgradePanel", canvas));
        menu.upgradePanelImage = Picture(upgrade, "upgradePanelImage", "blank");
        menu.upgradePanelText = Label(upgrade, "upgradePanelText");
        menu.unlockButton = Btn(upgrade, "unlockButton", menu.UnlockButton);
        menu.up5 = Picture(upgrade, "up5");
        menu.up7 = Picture(upgrade, "up7");
        menu.up8 = Picture(upgrade, "up8");
        menu.up9 = Picture(upgrade, "up9");
        menu.up10 = Picture(upgrade, "up10");
        menu.up11 = Picture(upgrade, "up11");
        menu.up12 = Picture(upgrade, "up12");
        Btn(upgrade, "upgradeBack", menu.back);

        // These two panels are images that hold their own back buttons.
        Btn(menu.creditsPanel = Hide(Picture(canvas, "creditsPanel")), "creditsBack", menu.back);
        Btn(menu.aboutPanel = Hide(Picture(canvas, "aboutPanel")), "aboutBack", menu.back);

        GameObject exit = menu.exitPanel = Hide(Ui("exitPanel", canvas));
        Btn(exit, "exitYes", menu.Exit);
        Btn(exit, "exitNo", menu.CancelExit);

        GameObject rate = menu.rateUsPanel = Hide(Ui("rateUsPanel", canvas));
        Btn(rate, "rateUsBtn", menu.RateUsCall);
        Btn(rate, "rateLaterBtn", menu.CancelRateUs);

        // The flip preview places the bullet and mine buttons at y 150, as the match scene's fire
        // buttons are placed.
        GameObject controls = menu.controlsPanel = Hide(Ui("controlsPanel", canvas, typeof(FlipButtonsUI)));
        FlipButtonsUI flip = controls.GetComponent<FlipButtonsUI>();
        flip.bulletButton = At(Picture(controls, "bulletButton"), 0, 150);
        flip.mineButton = At(Picture(controls, "mineButton"), 0, 150);
        flip.control = Picture(controls, "control");
        Btn(controls, "flipBtn", flip.ControlsPos);
        Btn(controls, "controlsBack", menu.back);

        // The howToPlay object stays active and only its panel is hidden. Its open button goes on
        // the main panel, wired after the HowToPlay component exists.
        GameObject help = Ui("howToPlay", canvas, typeof(HowToPlay));
        HowToPlay howToPlay = help.GetComponent<HowToPlay>();
        howToPlay.howToPlayPanel = Hide(Picture(help, "howToPlayPanel"));
        Btn(howToPlay.howToPlayPanel, "howToPlayBack", howToPlay.ReturnToMainPanel);
        Btn(main, "howToPlayBtn", howToPlay.HowToPlayPanel);

        menu.loadingText = Label(canvas, "loadingText");
        GameObject quote = Ui("quote", canvas, typeof(quotesController));
        // One Text on the quote object itself serves both the menu and the quotes controller.
        menu.quotes = quote.GetComponent<quotesController>().quotes = quote.AddComponent<Text>();
    }

    static GameObject ShopEntry(GameObject shop, string name, string buy, UnityEngine.Events.UnityAction click)
    {
        // The buy button must be added before the price label, because entries are read by child
        // index.
        GameObject entry = Picture(shop, name);
        Btn(entry, buy, click);
        Label(entry, name + "Price");
        return entry;
    }
}
