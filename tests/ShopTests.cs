// Shop: store prices and offers, the shop window, buying boosters, using them in play.
using System;
using System.Globalization;
using System.Linq;
using AMR;
using InitScriptName;
using Lean;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the price labels, gem shop, boost shop and in-play booster buttons through their scripts,
/// with prices faked by StoreHost and objects made by TestHost at fixed paths; results are read
/// from PlayerPrefs, InitScript and activeSelf.
/// </summary>
public class ShopTests
{
    // ---- the scene's objects, built the way the engine loads them ----

    /// <summary>A script on a new object at path, its fields set before it wakes, as a scene load does.</summary>
    static T Load<T>(string path, Action<T> wire, bool active = true) where T : Component
    {
        // Deactivated before AddComponent, so Awake and OnEnable wait until wire has set the
        // fields; with active false they wait until a test opens the object, as BuyGems and
        // SetBoost do.
        var go = TestHost.Make(path);
        go.SetActive(false);
        var script = go.AddComponent<T>();
        wire(script);
        go.SetActive(active);
        return script;
    }

    static GameObject Closed(string path)
    {
        // Returns the object at path after TestHost.Closed has taken it; shop and banner slots
        // made this way read as closed until a script opens one.
        TestHost.Closed(path);
        return TestHost.Make(path);
    }

    static Text[] Labels(string path, int count)
    {
        // Makes Price0 to Price(count-1) under path in index order, the order in which a script
        // fills its PriceText array.
        return Enumerable.Range(0, count).Select(i => TestHost.Text(path + "/Price" + i)).ToArray();
    }

    static Image Img(string path)
    {
        return TestHost.Make(path, typeof(Image)).GetComponent<Image>();
    }

    /// <summary>The store answers each product with its id as the price text; Purchaser starts it.</summary>
    static void StartStore(params string[] products)
    {
        // The invariant culture makes computed prices use a dot, so a struck-out 8.571 prints as
        // 8.57 whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Each product's price text is its own id, so a label's text names the product it was
        // filled from.
        foreach (var id in products) StoreHost.SetPrice(id, 1m, id, "USD");
        TestHost.Make("Purchaser", typeof(Purchaser));
        // One frame lets Purchaser start the store before any price script wakes.
        UnityHost.Frame();
    }

    /// <summary>
    /// A map or game scene: sound, account, GamePlay, the Canvas with the gem shop (ShopConditions) and
    /// the boost popup (BoostShop with its RewardManager), and InitScript. In "game" also the catapult
    /// with a ball of the given tag, the booster buttons and the rainbow and fire prefabs.
    /// </summary>
    static void Scene(string scene, string ballTag = "red", Action savedPrefs = null)
    {
        // savedPrefs runs straight after the reset and before any script is made, so InitScript
        // sees those values when it starts.
        TestHost.Reset(scene: scene);
        savedPrefs?.Invoke();
        TestHost.Make("SoundBase", typeof(AudioSource), typeof(SoundBase)).GetComponent<SoundBase>().swish = new AudioClip[2];
        TestHost.Make("AccountManager", typeof(AccountManager));
        TestHost.Make("GamePlay", typeof(GamePlay));
        TestHost.Make("LevelsMap/Levels");
        // Both booster panels hold BoostIcons for colour and fire, so a purchase can be seen
        // preselecting the bought booster.
        TestHost.Closed("Canvas/MenuPlay", "Canvas/LifesUnlimited", "Canvas/MenuGameoverSelectBooster");
        foreach (var panel in new[] { "MenuPlay", "MenuGameoverSelectBooster" })
        foreach (var boost in new[] { "ColorBallBoost", "FireBallBoost" })
            TestHost.Make("Canvas/" + panel + "/Image/Boosters/" + boost, typeof(BoostIcon));
        // This is the map lives timer text, which the gem shop copies in the game scene.
        TestHost.Text("Canvas/Lifes/LifesTimer").text = "04:59";
        TestHost.Make("Canvas/Gems", typeof(RewardManager));

        const string shop = "Canvas/GemsShop";
        TestHost.Make(shop + "/Image/RewardedAds").SetActive(false);
        // ShopConditions stays closed until BuyGems; it holds one shop and one banner per buyer
        // group 0 to 4, both lives badges and a Restore button.
        Load<ShopConditions>(shop, s =>
        {
            s.Shops = Enumerable.Range(0, 5).Select(i => Closed(shop + "/Image/Shop" + i)).ToArray();
            s.Banners = Enumerable.Range(0, 5).Select(i => Closed(shop + "/Image/Banner" + i)).ToArray();
            s.LifesUnlimited = TestHost.Make("Canvas/LifesUnlimited");
            s.LifesTimer = TestHost.Make("Canvas/Lifes");
            s.LifesGemsShop = Closed(shop + "/Image/Lifes");
            s.LifesGemsShopUnlimited = Closed(shop + "/Image/LifesUnlimited");
            s.LifesGemsShopText = TestHost.Text(shop + "/Image/Lifes/Text");
            s.LifesGemsShopUnlimitedText = TestHost.Text(shop + "/Image/LifesUnlimited/Text");
            s.RestoreButton = TestHost.Make(shop + "/Image/Restore");
            s.gameObject.AddComponent<RewardManager>();
        }, false);

        const string popup = "Canvas/BoostShop";
        // BoostShop also starts closed. Traced from the buy tests, five-balls tiers cost from
        // prices, colour tiers from prices2 and fire tiers from prices3, each giving the counts 3,
        // 6 or 12.
        Load<BoostShop>(popup, b =>
        {
            b.icons = new[] { new Sprite(), new Sprite(), new Sprite() };
            b.smallicons = new[] { new Sprite(), new Sprite(), new Sprite() };
            // Thirty-six descriptions; the expected indices fit blocks of three per language, with
            // five balls, colour and fire at offsets 0, 1 and 2, so German colour is 24 + 1 = 25.
            b.descriptions = Enumerable.Range(0, 36).Select(i => "description " + i).ToArray();
            b.counts = new[] { "3", "6", "12" };
            b.prices = new[] { 10, 20, 30 };
            b.prices2 = new[] { 15, 25, 45 };
            b.prices3 = new[] { 16, 26, 46 };
            b.Image = TestHost.Make(popup + "/Image");
            b.icon = Img(popup + "/Image/Icon");
            b.smallicon = Img(popup + "/Image/SmallIcon");
            b.smallicon2 = Img(popup + "/Image/SmallIcon2");
            b.smallicon3 = Img(popup + "/Image/SmallIcon3");
            b.description = TestHost.Text(popup + "/Image/Description");
            // This text is kept when the saved language has no block.
            b.description.text = "scene text";
            b.head = TestHost.Text(popup + "/Image/Head");
            b.price = TestHost.Text(popup + "/Image/Price");
            b.price2 = TestHost.Text(popup + "/Image/Price2");
            b.price3 = TestHost.Text(popup + "/Image/Price3");
            b.counttext = TestHost.Text(popup + "/Image/Count");
            b.counttext2 = TestHost.Text(popup + "/Image/Count2");
            b.counttext3 = TestHost.Text(popup + "/Image/Count3");
            // Three tier buttons plus the single five-ball offer; BuyBoost is handed one of these
            // objects and the case data show the tier follows which button it is.
            b.buttons = new[] { "BuyBoost", "BuyBoost2", "BuyBoost3", "BuyBoost5Ball" }.Select(n => TestHost.Make(popup + "/Image/" + n)).ToArray();
            b.gameObject.AddComponent<RewardManager>();
        }, false);

        if (scene == "game")
        {
            TestHost.Make("InOutManager", typeof(InOutManager));
            Closed("Canvas/GameTutorial/Mask/FiveMoreBall");
            // Each in-game booster button gets its images, a count text and a RewardManager, which
            // Press calls; the third image child is ball2 for 5BallsBoost and image2 for the
            // others.
            foreach (var (button, parts) in new[] { ("5BallsBoost", "ball2"), ("ColorBallBoost", "image2"), ("FireBallBoost", "image2") })
            {
                foreach (var part in new[] { "image", "image1", parts, "Image", "Count" }) Img("Canvas/" + button + "/" + part);
                TestHost.Text("Canvas/" + button + "/Count/" + button);
                TestHost.Make("Canvas/" + button, typeof(RewardManager));
            }
            var loaded = TestHost.Make("Catapult/Ball", typeof(ball), typeof(ColorBallScript));
            // The loaded ball's tag is its colour; an active colour or fire booster retags it
            // "Ball", and cancelling restores the saved tag.
            loaded.tag = ballTag;
            // Grid.Busy marks the loaded ball, and mainscript.boxCatapult points at the catapult
            // that holds it.
            TestHost.Make("Catapult", typeof(Grid)).GetComponent<Grid>().Busy = loaded;
            TestHost.Make("mainscript", typeof(mainscript)).GetComponent<mainscript>().boxCatapult = TestHost.Make("Catapult");
            // Prefabs are registered by path; their clones appear under the ball as
            // "Rainbow(Clone)" and "Fireball(Clone)".
            UnityHost.RegisterAsset("Prefabs/Rainbow", new GameObject("Rainbow"));
            UnityHost.RegisterAsset("Prefabs/Fireball", new GameObject("Fireball"));
        }
        // InitScript comes last, after the prefs and every object it may look for, and one frame
        // starts everything; the state is then set to Playing so booster presses are accepted.
        TestHost.Make("InitScript", typeof(InitScript));
        UnityHost.Frame();
        GamePlay.Instance.GameStatus = GameState.Playing;
    }

    /// <summary>Booster counts stored by earlier purchases, before the scene starts.</summary>
    static Action Stock(int five, int color, int fire)
    {
        // Returned as an action so Scene can write the counts after its reset and before
        // InitScript starts.
        return () =>
        {
            PlayerPrefs.SetInt("FiveBallsBoost", five);
            PlayerPrefs.SetInt("ColorBallBoost", color);
            PlayerPrefs.SetInt("FireBallBoost", fire);
        };
    }

    static void Press(BoostType type)
    {
        // The five-balls button lives at Canvas/5BallsBoost; the other two buttons live at their
        // enum names.
        var manager = TestHost.Get<RewardManager>("Canvas/" + (type == BoostType.FiveBallsBoost ? "5BallsBoost" : type.ToString()));
        if (type == BoostType.FiveBallsBoost) manager.FiveBallsBoost();
        else if (type == BoostType.ColorBallBoost) manager.ColorBallBoost();
        else manager.FireBallBoost();
    }

    static int Count(BoostType type)
    {
        // Any type other than ColorBallBoost reads the fire count; the tests call this with colour
        // or fire only.
        return type == BoostType.ColorBallBoost ? InitScript.Instance.ColorBallBoost : InitScript.Instance.FireBallBoost;
    }

    static bool[] Active(params GameObject[] objects) { return objects.Select(o => o.activeSelf).ToArray(); }

    /// <summary>
    /// Reaches the ball Scene put in the catapult, read after presses for its tag and effect
    /// children.
    /// </summary>
    static GameObject Ball { get { return TestHost.Make("Catapult/Ball"); } }

    // ---- store prices ----

    [Fact]
    public void PurchaserStartsTheStoreAndThePriceLabelsShowItsPrices()
    {
        TestHost.Reset();
        // The ids cover all six packs, both campaign packs and remove ads, so every label below
        // gets its own product.
        StartStore("fb_pack1", "fb_pack2", "fb_pack3", "fb_pack4", "fb_pack5", "fb_pack6", "fb_pack_smallcamp", "fb_pack_supercamp", "501_removeads");
        Assert.NotNull(Purchaser.m_StoreController);

        var packs = Load<Price1>("Canvas/LiveShop", p => p.PriceText = Labels("Canvas/LiveShop", 6));
        var remove = Load<RemovePrice>("Canvas/RemoveAdsShop", p => p.PriceText = TestHost.Text("Canvas/RemoveAdsShop/Price"));
        var camp = Load<RemovepcakCam1Price>("Canvas/CampaignShop", p => p.PriceText = TestHost.Text("Canvas/CampaignShop/Price"));
        var small = Load<SmallPrice>("Canvas/SmallCamp", p => { p.PriceText = TestHost.Text("Canvas/SmallCamp/Price"); p.PriceText1 = TestHost.Text("Canvas/SmallCamp/Price1"); });
        var xl = Load<XlPrice>("Canvas/SuperCamp", p => { p.PriceText = TestHost.Text("Canvas/SuperCamp/Price"); p.PriceText1 = TestHost.Text("Canvas/SuperCamp/Price1"); });
        UnityHost.Frame();

        Assert.Equal(new[] { "fb_pack1", "fb_pack2", "fb_pack3", "fb_pack4", "fb_pack5", "fb_pack6" }, packs.PriceText.Select(t => t.text));
        Assert.Equal("501_removeads", remove.PriceText.text);
        Assert.Equal("fb_pack_smallcamp", camp.PriceText.text);
        // SmallPrice and XlPrice each fill two labels: first their campaign pack, second fb_pack1
        // or fb_pack4.
        Assert.Equal(new[] { "fb_pack_smallcamp", "fb_pack1" }, new[] { small.PriceText.text, small.PriceText1.text });
        Assert.Equal(new[] { "fb_pack_supercamp", "fb_pack4" }, new[] { xl.PriceText.text, xl.PriceText1.text });
        Assert.Empty(UnityHost.Exceptions);
    }

    [Fact]
    public void WhenTheStoreFailsToStartThePriceLabelsKeepTheirSceneText()
    {
        TestHost.Reset();
        // With initialization failing, m_StoreController stays null and the price scripts must
        // leave their labels as the scene set them.
        StoreHost.FailInitialize(true);
        StartStore("501_removeads", "fb_pack4");
        Assert.Null(Purchaser.m_StoreController);

        var remove = Load<RemovePrice>("Canvas/RemoveAdsShop", p => (p.PriceText = TestHost.Text("Canvas/RemoveAdsShop/Price")).text = "...");
        var best = Load<BestPrice>("Canvas/BestOffer", p => { p.PriceText = Labels("Canvas/BestOffer", 2); p.Boosters = new GameObject[0]; });
        // Half a simulated second covers the delayed struck-out step; RemovePrice keeps "..."
        // while BestPrice's labels stay empty strings.
        UnityHost.Advance(0.5f);

        Assert.Equal("...", remove.PriceText.text);
        Assert.Equal(new[] { "", "" }, best.PriceText.Select(t => t.text));
        Assert.Empty(UnityHost.Exceptions);
    }

    [Theory]
    [InlineData(typeof(ShopPrices1), "101_small 102_medium 103_large 104_xl 105_xxl 501_removeads")]
    [InlineData(typeof(ShopPrices2), "101_small 102_medium 103_large 104_xl 105_xxl 501_removeads")]
    [InlineData(typeof(ShopPrices3), "101_small 103_large 104_xl 105_xxl 106_extra 501_removeads")]
    [InlineData(typeof(ShopPrices4), "101_small 103_large 105_xxl 106_extra 107_super 501_removeads")]
    [InlineData(typeof(ShopPrices5), "101_small 102_medium 103_large 105_xxl 107_super 501_removeads")]
    public void EachShopVariantFillsItsSixLabelsInPackOrderWithRemoveAdsLast(Type variant, string products)
    {
        TestHost.Reset();
        StartStore("101_small", "102_medium", "103_large", "104_xl", "105_xxl", "106_extra", "107_super", "501_removeads");
        var go = Closed("Canvas/GemsShop/Image/Shop");
        // dynamic reaches PriceText, removeAds and removeAdsButton on whichever variant the case
        // names, since the variants are separate types.
        dynamic shop = go.AddComponent(variant);
        shop.PriceText = Labels("Canvas/GemsShop/Image/Shop", 6);
        shop.removeAds = new GameObject[0];
        shop.removeAdsButton = TestHost.Make("Canvas/GemsShop/Image/RemoveAds");
        go.SetActive(true);

        // Each variant shows its own six products in id order, with 501_removeads last in every
        // case; ShopPrices4, for example, drops 102 and 104 and adds 106 and 107.
        Assert.Equal(products.Split(' '), ((Text[])shop.PriceText).Select(t => t.text));
        Assert.Empty(UnityHost.Exceptions);
    }

    [Theory]
    [InlineData(5, false)]
    [InlineData(0, true)]
    [InlineData(4, true)]
    public void RemoveAdsOffersAndButtonHideOnlyOnceRemoveAdsIsFive(int removeAds, bool shown)
    {
        TestHost.Reset();
        // Only 5 counts as removed: 0 and 4 leave both offers and the button shown.
        PlayerPrefs.SetInt("remove_ads", removeAds);
        var shop = Load<ShopPrices3>("Canvas/GemsShop/Image/Shop", s =>
        {
            s.removeAds = new[] { TestHost.Make("Canvas/GemsShop/Image/Shop/RemoveAds"), TestHost.Make("Canvas/GemsShop/Image/Shop/NoAdsBanner") };
            s.removeAdsButton = TestHost.Make("Canvas/GemsShop/Image/RemoveAdsButton");
        });

        Assert.Equal(new[] { shown, shown, shown }, Active(shop.removeAds[0], shop.removeAds[1], shop.removeAdsButton));
    }

    [Theory]
    [InlineData(typeof(StarterPrice), "301_starter", "2.99", "5.98USD")]
    [InlineData(typeof(SpecialPrice), "302_special", "7.00", "10.00USD")]
    [InlineData(typeof(BestPrice), "303_best", "6.00", "10.00USD")]
    [InlineData(typeof(BestPrice), "303_best", "0.30", ".50USD")]
    [InlineData(typeof(ExclusivePrice), "304_exclusive", "4.99", "9.98USD")]
    public void OffersShowTheStorePriceAndAfterAFifthOfASecondTheStruckOutPriceWithTheIsoCode(Type offer, string product, string price, string struckOut)
    {
        TestHost.Reset();
        // The store starts with no products, and only the case's product then gets a price and a
        // "$" text.
        StartStore();
        StoreHost.SetPrice(product, decimal.Parse(price, CultureInfo.InvariantCulture), "$" + price, "USD");
        var go = Closed("Canvas/Offer");
        dynamic script = go.AddComponent(offer);
        script.PriceText = Labels("Canvas/Offer", 2);
        script.Boosters = new GameObject[0];
        go.SetActive(true);
        UnityHost.Frame();
        Text[] labels = script.PriceText;
        // After one frame the struck-out label is still empty; it fills after a fifth of a second.
        Assert.Equal("", labels[1].text);

        // Worked from the data: starter and exclusive double the price (2.99 to 5.98), special
        // divides 7.00 by 0.7 to give 10.00, and best divides by 0.6 (6.00 to 10.00, and 0.30 to
        // .50 with no digit before the point).
        UnityHost.Advance(0.3f);

        Assert.Equal(new[] { "$" + price, struckOut }, labels.Select(t => t.text));
    }

    [Fact]
    public void BannersStrikeOutTheirPricesByTheirOwnDivisors()
    {
        TestHost.Reset();
        StartStore();
        var products = new[] { "201_welcome", "202_harvest", "203_farmer", "204_barn", "205_all" };
        foreach (var id in products) StoreHost.SetPrice(id, 6.00m, "6,00 €", "EUR");
        var banners = Load<ShopPricesBanners>("Canvas/GemsShop/Image/Banner", b =>
        {
            b.PriceText = Labels("Canvas/GemsShop/Image/Banner", 5);
            b.DiscountPriceText = Enumerable.Range(0, 5).Select(i => TestHost.Text("Canvas/GemsShop/Image/Banner/Old" + i)).ToArray();
            b.Boosters = new GameObject[0];
        });

        // The store's "6,00 €" text passes through unchanged, while the struck-out texts are
        // computed from the decimal with dots: 6.00 / 0.70 = 8.571 prints 8.57EUR.
        Assert.All(banners.PriceText, t => Assert.Equal("6,00 €", t.text));
        // Divisors 50, 60, 70, 75 and 40.
        Assert.Equal(new[] { "12.00EUR", "10.00EUR", "8.57EUR", "8.00EUR", "15.00EUR" }, banners.DiscountPriceText.Select(t => t.text));
    }

    [Theory]
    [InlineData(typeof(BestPrice), -1, false)]
    [InlineData(typeof(StarterPrice), 12, false)]
    [InlineData(typeof(SpecialPrice), 13, true)]
    [InlineData(typeof(ExclusivePrice), 12, false)]
    [InlineData(typeof(BestPrice), 13, true)]
    [InlineData(typeof(ShopPricesBanners), 13, false)]
    [InlineData(typeof(ShopPricesBanners), 14, true)]
    public void OfferBoostersShowFromLevel13AndBannerBoostersFromLevel14(Type offer, int lastOpenedLevel, bool shown)
    {
        TestHost.Reset();
        // -1 leaves the key unset; the boosters start opposite to the expected state, so a pass
        // shows the script set them.
        if (lastOpenedLevel >= 0) PlayerPrefs.SetInt("lastOpenedLevel", lastOpenedLevel);
        var go = Closed("Canvas/Offer");
        dynamic script = go.AddComponent(offer);
        var boosters = new[] { TestHost.Make("Canvas/Offer/ColorBall"), TestHost.Make("Canvas/Offer/FireBall") };
        foreach (var b in boosters) b.SetActive(!shown);
        script.Boosters = boosters;
        go.SetActive(true);
        // Offers show boosters from level 13 and banners from level 14, as the 12/13 and 13/14
        // pairs show; with no saved level the boosters stay hidden.
        UnityHost.Advance(0.3f);

        Assert.Equal(new[] { shown, shown }, Active(boosters));
        Assert.Empty(UnityHost.Exceptions);
    }

    // ---- shop window ----

    [Fact]
    public void TheGemShopOpensTheBuyerGroupsShopWithTheVideoButtonAndHidesTheLivesTimerUntilClosed()
    {
        Scene("map");
        // buyer 2 chooses the third shop and banner. The map lives timer hides while the shop's
        // own lives badge shows, and the unlimited badge and Restore stay hidden.
        PlayerPrefs.SetInt("buyer", 2);
        TestHost.Get<RewardManager>("Canvas/Gems").BuyGems();

        var conditions = TestHost.Get<ShopConditions>("Canvas/GemsShop");
        Assert.True(conditions.gameObject.activeSelf);
        Assert.Equal(new[] { false, false, true, false, false }, Active(conditions.Shops));
        Assert.Equal(new[] { false, false, true, false, false }, Active(conditions.Banners));
        Assert.True(TestHost.Make("Canvas/GemsShop/Image/RewardedAds").activeSelf);
        Assert.Equal(new[] { false, true, false, false }, Active(conditions.LifesTimer, conditions.LifesGemsShop, conditions.LifesGemsShopUnlimited, conditions.RestoreButton));

        // CloseMenu on the shop's own RewardManager closes it, brings the lives timer back and
        // leaves no shop or banner open for the next opening.
        TestHost.Get<RewardManager>("Canvas/GemsShop").CloseMenu();

        Assert.False(conditions.gameObject.activeSelf);
        Assert.True(conditions.LifesTimer.activeSelf);
        Assert.DoesNotContain(true, Active(conditions.Shops.Concat(conditions.Banners).ToArray()));
        Assert.Empty(UnityHost.Exceptions);
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 1)]
    [InlineData(3, 3)]
    [InlineData(4, 4)]
    [InlineData(5, -1)]
    public void EachBuyerGroupUpToFourGetsItsOwnShopAndBannerAndOthersGetNone(int buyer, int shown)
    {
        Scene("map");
        PlayerPrefs.SetInt("buyer", buyer);
        TestHost.Get<RewardManager>("Canvas/Gems").BuyGems();

        var conditions = TestHost.Get<ShopConditions>("Canvas/GemsShop");
        // Groups 0 to 4 map to the shop and banner at the same index; 5 matches none, so all stay
        // closed.
        var expected = Enumerable.Range(0, 5).Select(i => i == shown).ToArray();
        Assert.Equal(expected, Active(conditions.Shops));
        Assert.Equal(expected, Active(conditions.Banners));
    }

    [Fact]
    public void WithUnlimitedLivesOnTheMapTheShopSwapsTheBadgeForItsUnlimitedWidgetAndClosingRestoresIt()
    {
        // LifesUnlimited saved as 1 before start makes the map show the unlimited badge. The
        // opened shop swaps it for its own unlimited widget, and closing the shop brings the map
        // badge back.
        Scene("map", savedPrefs: () => PlayerPrefs.SetInt("LifesUnlimited", 1));
        var conditions = TestHost.Get<ShopConditions>("Canvas/GemsShop");
        Assert.True(conditions.LifesUnlimited.activeSelf);

        TestHost.Get<RewardManager>("Canvas/Gems").BuyGems();
        Assert.Equal(new[] { false, false, true }, Active(conditions.LifesUnlimited, conditions.LifesGemsShop, conditions.LifesGemsShopUnlimited));

        conditions.gameObject.SetActive(false);
        Assert.True(conditions.LifesUnlimited.activeSelf);
        Assert.Empty(UnityHost.Exceptions);
    }

    [Fact]
    public void InTheGameTheShopLeavesTheLivesTimerShownAndCopiesItsTextEveryFrame()
    {
        Scene("game");
        var conditions = TestHost.Get<ShopConditions>("Canvas/GemsShop");
        // With no video ready, the RewardedAds button, opened beforehand, is closed when the shop
        // opens.
        AmrHost.SetVideoReady(false);
        TestHost.Make("Canvas/GemsShop/Image/RewardedAds").SetActive(true);
        TestHost.Get<RewardManager>("Canvas/Gems").BuyGems();
        // The timer text, changed after opening, reaches the shop's label on the next frame, and
        // in the game the timer itself stays shown.
        TestHost.Text("Canvas/Lifes/LifesTimer").text = "03:10";
        UnityHost.Frame();

        Assert.Equal(new[] { true, true, false }, Active(conditions.LifesTimer, conditions.LifesGemsShop, conditions.LifesGemsShopUnlimited));
        Assert.Equal("03:10", conditions.LifesGemsShopText.text);
        Assert.False(TestHost.Make("Canvas/GemsShop/Image/RewardedAds").activeSelf);
        Assert.Empty(UnityHost.Exceptions);
    }

    [Theory]
    [InlineData(0, "100", false)]
    [InlineData(1, "010", true)]
    [InlineData(2, "001", true)]
    [InlineData(3, "000", false)]
    public void PurchaseStatusShowsOnlyTheGivenStateAndContinueOnlyForOneAndTwo(int status, string shown, bool continueShown)
    {
        TestHost.Reset();
        var panel = Load<PurchaseStatus>("Canvas/PurchaseStatus", p =>
        {
            p.StatusTextObject = new[] { TestHost.Make("Canvas/PurchaseStatus/Failed"), TestHost.Make("Canvas/PurchaseStatus/Done"), TestHost.Make("Canvas/PurchaseStatus/Restored") };
            p.ContinueButton = TestHost.Make("Canvas/PurchaseStatus/Continue");
        });

        // 0 shows Failed, 1 shows Done and 2 shows Restored, with Continue only for 1 and 2; 3
        // matches no label and hides all.
        panel.OpenPurchaseStatus(status);

        Assert.Equal(shown.Select(c => c == '1'), Active(panel.StatusTextObject));
        Assert.Equal(continueShown, panel.ContinueButton.activeSelf);
    }

    // ---- buying boosters ----

    [Fact]
    public void TheBoostPopupShowsAColourBallInGermanAndItsMiddleTierBuysSixForGemsAndPreselectsIt()
    {
        Scene("map");
        PlayerPrefs.SetString("GameLanguage", "German");
        LeanHost.SetTranslation("ColorBall", "Farbkugel");
        InitScript.Instance.SetGems(100);
        var shop = TestHost.Get<BoostShop>("Canvas/BoostShop");

        // SetBoost opens the popup and pauses play. The colour tiers show prices2 (15, 25 and 45)
        // with counts like "+ 3 =", on the tall 600 by 740 panel with three tier buttons.
        shop.SetBoost(BoostType.ColorBallBoost);
        UnityHost.Frame();

        Assert.True(shop.gameObject.activeSelf);
        Assert.Equal(GameState.Pause, GamePlay.Instance.GameStatus);
        Assert.Equal("description 25", shop.description.text);
        Assert.Equal("Farbkugel", shop.head.text);
        Assert.Same(shop.icons[1], shop.icon.sprite);
        Assert.Equal(new[] { "15", "25", "45", "+ 3 =", "+ 6 =", "+ 12 =" }, new[] { shop.price, shop.price2, shop.price3, shop.counttext, shop.counttext2, shop.counttext3 }.Select(t => t.text));
        Assert.Equal(new[] { true, true, true, false }, Active(shop.buttons));
        Assert.Equal(new Vector2(600, 740), shop.Image.GetComponent<RectTransform>().sizeDelta);

        // The middle tier costs 25 of the 100 gems, leaving 75, and gives 6 colour balls in both
        // PlayerPrefs and InitScript; the MenuPlay colour icon is preselected and the popup
        // closes.
        shop.BuyBoost(shop.buttons[1]);

        Assert.Equal(75, InitScript.Gems);
        Assert.Equal(6, PlayerPrefs.GetInt("ColorBallBoost"));
        Assert.Equal(6, InitScript.Instance.ColorBallBoost);
        Assert.True(TestHost.Get<BoostIcon>("Canvas/MenuPlay/Image/Boosters/ColorBallBoost").checkColorBall);
        Assert.False(shop.gameObject.activeSelf);
        Assert.Empty(UnityHost.Exceptions);
    }

    [Theory]
    [InlineData("English", BoostType.FireBallBoost, "description 2")]
    [InlineData("Turkish", BoostType.ColorBallBoost, "description 4")]
    [InlineData("Arabic", BoostType.ColorBallBoost, "description 28")]
    [InlineData("Russian", BoostType.FireBallBoost, "description 32")]
    [InlineData("Italian", BoostType.FiveBallsBoost, "description 33")]
    [InlineData("Klingon", BoostType.FireBallBoost, "scene text")]
    public void TheBoostDescriptionIsTakenFromTheSavedLanguagesBlockAndAnUnlistedLanguageKeepsTheText(string language, BoostType type, string description)
    {
        Scene("map");
        PlayerPrefs.SetString("GameLanguage", language);
        var shop = TestHost.Get<BoostShop>("Canvas/BoostShop");

        // The saved language picks the description block: English fire 2, Turkish colour 4, Arabic
        // colour 28, Russian fire 32, Italian five balls 33; an unknown language keeps the scene
        // text.
        shop.SetBoost(type);

        Assert.Equal(description, shop.description.text);
    }

    [Fact]
    public void TheFiveBallsPopupShowsOnlyItsSingleOfferOnTheShortPanel()
    {
        Scene("map");
        LeanHost.SetTranslation("+5 Balls", "+5 Balls");
        var shop = TestHost.Get<BoostShop>("Canvas/BoostShop");

        // Five balls shows only the fourth button and shrinks the panel to 600 by 620.
        shop.SetBoost(BoostType.FiveBallsBoost);

        Assert.Equal(new[] { false, false, false, true }, Active(shop.buttons));
        Assert.Equal("+5 Balls", shop.head.text);
        Assert.Equal(new Vector2(600, 620), shop.Image.GetComponent<RectTransform>().sizeDelta);
    }

    [Theory]
    [InlineData(BoostType.ColorBallBoost, 0, 3, 15)]
    [InlineData(BoostType.FireBallBoost, 1, 6, 26)]
    [InlineData(BoostType.FiveBallsBoost, 2, 12, 30)]
    [InlineData(BoostType.ColorBallBoost, 2, 12, 45)]
    [InlineData(BoostType.FiveBallsBoost, 3, 1, 40)]
    [InlineData(BoostType.FireBallBoost, 3, 1, 40)]
    public void EachBuyButtonPicksItsTierByNameAndTheFiveBallOfferCostsAFixed40(BoostType type, int button, int count, int price)
    {
        Scene("map");
        InitScript.Instance.SetGems(100);
        var shop = TestHost.Get<BoostShop>("Canvas/BoostShop");
        shop.SetBoost(type);

        // Traced per case: button 0 for colour gives 3 for 15, button 1 for fire gives 6 for 26,
        // button 2 for five balls gives 12 for 30, and button 3 gives 1 for 40 whatever the
        // booster type.
        shop.BuyBoost(shop.buttons[button]);

        Assert.Equal(100 - price, InitScript.Gems);
        Assert.Equal(count, PlayerPrefs.GetInt(type.ToString()));
        Assert.Empty(UnityHost.Exceptions);
    }

    [Fact]
    public void WithTooFewGemsBuyingOpensTheGemShopAndSpendsNothing()
    {
        Scene("map");
        // 39 gems are one short of the 40 offer, so buyer 1's Shop1 opens while the boost popup
        // stays open, and no gems or boosters change.
        InitScript.Instance.SetGems(39);
        PlayerPrefs.SetInt("buyer", 1);
        var shop = TestHost.Get<BoostShop>("Canvas/BoostShop");
        shop.SetBoost(BoostType.FiveBallsBoost);

        shop.BuyBoost(shop.buttons[3]);

        Assert.Equal(39, InitScript.Gems);
        Assert.Equal(0, PlayerPrefs.GetInt("FiveBallsBoost"));
        Assert.True(shop.gameObject.activeSelf);
        Assert.True(TestHost.Make("Canvas/GemsShop/Image/Shop1").activeSelf);
        Assert.Empty(UnityHost.Exceptions);
    }

    // ---- using boosters in play ----

    [Fact]
    public void TheFiveBallsBoosterAddsFiveMovesZeroesItsCountAndHidesItsButton()
    {
        Scene("game", "red", Stock(2, 0, 0));
        LevelData.LimitAmount = 20;

        // The press adds five moves, 20 to 25, sets the count to 0 from 2 rather than to 1, leaves
        // no booster active and hides the button.
        Press(BoostType.FiveBallsBoost);

        Assert.Equal(25, LevelData.LimitAmount);
        Assert.Equal(0, PlayerPrefs.GetInt("FiveBallsBoost"));
        Assert.Equal(0, InitScript.Instance.FiveBallsBoost);
        Assert.False(InitScript.Instance.BoostActivated);
        Assert.False(TestHost.Make("Canvas/5BallsBoost").activeSelf);
        Assert.Empty(UnityHost.Exceptions);
    }

    [Theory]
    [InlineData(BoostType.ColorBallBoost, "Rainbow(Clone)", "FireBallBoost")]
    [InlineData(BoostType.FireBallBoost, "Fireball(Clone)", "ColorBallBoost")]
    public void ASecondPressCancelsTheBoosterRefundsItAndRestoresTheSavedColour(BoostType type, string effect, string otherButton)
    {
        Scene("game", "green", Stock(1, 2, 2));
        // The other booster's icon is watched: it greys to half white while one booster is active
        // and returns to white on cancel.
        var otherIcon = TestHost.Get<Image>("Canvas/" + otherButton + "/image");

        // The first press spends one of two, retags the green ball "Ball", adds the effect clone
        // and, for fire, sets ball.fireBall.
        Press(type);

        Assert.Equal("Ball", Ball.tag);
        Assert.NotNull(Ball.transform.Find(effect));
        Assert.Equal(type == BoostType.FireBallBoost, Ball.GetComponent<ball>().fireBall);
        Assert.Equal(1, Count(type));
        Assert.True(InitScript.Instance.BoostActivated);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), otherIcon.color);

        // A second press of the same button refunds the booster back to 2, restores "green",
        // removes the effect and clears BoostActivated; the frame lets the effect's Destroy take
        // effect before Find.
        Press(type);
        UnityHost.Frame();

        Assert.Equal("green", Ball.tag);
        Assert.Null(Ball.transform.Find(effect));
        Assert.False(Ball.GetComponent<ball>().fireBall);
        Assert.Equal(2, Count(type));
        Assert.False(InitScript.Instance.BoostActivated);
        Assert.Equal(Color.white, otherIcon.color);
        Assert.Empty(UnityHost.Exceptions);
    }

    [Theory]
    [InlineData(BoostType.ColorBallBoost, BoostType.FireBallBoost, "Rainbow(Clone)")]
    [InlineData(BoostType.FireBallBoost, BoostType.ColorBallBoost, "Fireball(Clone)")]
    public void TheOtherBoostersPressDoesNotCancelAnActiveBooster(BoostType used, BoostType other, string effect)
    {
        Scene("game", "blue", Stock(0, 2, 2));
        Press(used);

        // Pressing the other booster while one is active changes nothing: the first effect and its
        // count stay, and the other count stays 2.
        Press(other);
        UnityHost.Frame();

        Assert.Equal("Ball", Ball.tag);
        Assert.NotNull(Ball.transform.Find(effect));
        Assert.Equal(1, Count(used));
        Assert.Equal(2, Count(other));
        Assert.True(InitScript.Instance.BoostActivated);
    }

    [Theory]
    [InlineData(BoostType.FiveBallsBoost)]
    [InlineData(BoostType.ColorBallBoost)]
    [InlineData(BoostType.FireBallBoost)]
    public void OutsidePlayABoosterPressSpendsNothing(BoostType type)
    {
        Scene("game", "yellow", Stock(1, 1, 1));
        LevelData.LimitAmount = 10;
        // With play paused, the press is ignored: moves, counts and the ball tag stay unchanged,
        // and no boost shop opens.
        GamePlay.Instance.GameStatus = GameState.Pause;

        Press(type);

        Assert.Equal(10, LevelData.LimitAmount);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { InitScript.Instance.FiveBallsBoost, InitScript.Instance.ColorBallBoost, InitScript.Instance.FireBallBoost });
        Assert.Equal("yellow", Ball.tag);
        Assert.False(InitScript.Instance.BoostActivated);
        Assert.False(TestHost.Make("Canvas/BoostShop").activeSelf);
    }

    [Fact]
    public void AnEmptyStockOpensTheBoostShopAndABoosterBoughtThereIsUsedAtOnce()
    {
        Scene("game", "blue", Stock(0, 0, 0));
        InitScript.Instance.SetGems(100);
        var shop = TestHost.Get<BoostShop>("Canvas/BoostShop");

        // With no colour stock the press opens the boost shop and pauses play.
        Press(BoostType.ColorBallBoost);
        UnityHost.Frame();

        Assert.True(shop.gameObject.activeSelf);
        Assert.Equal(GameState.Pause, GamePlay.Instance.GameStatus);

        // Buying 3 for 15 leaves 85 gems; PlayerPrefs keep 3 while InitScript holds 2, as one is
        // used at once on the loaded ball.
        shop.BuyBoost(shop.buttons[0]);
        UnityHost.Frame();

        Assert.Equal(85, InitScript.Gems);
        Assert.Equal(3, PlayerPrefs.GetInt("ColorBallBoost"));
        Assert.Equal(2, InitScript.Instance.ColorBallBoost);
        Assert.Equal("Ball", Ball.tag);
        Assert.NotNull(Ball.transform.Find("Rainbow(Clone)"));
        Assert.True(InitScript.Instance.BoostActivated);
        Assert.False(shop.gameObject.activeSelf);
        Assert.Empty(UnityHost.Exceptions);
    }

    [Fact]
    public void PlayResumesAfterTheBoostShopClosesSoTheNextPressUsesABooster()
    {
        Scene("game", "blue", Stock(0, 0, 1));
        var shop = TestHost.Make("Canvas/BoostShop");
        // Only one fire booster is stocked, so the colour press opens the shop.
        Press(BoostType.ColorBallBoost);
        Assert.True(shop.activeSelf);

        // Closing the shop resumes play, so the fire press that follows is accepted and spends the
        // single booster.
        shop.GetComponent<RewardManager>().CloseMenu();
        UnityHost.Frame();
        Press(BoostType.FireBallBoost);

        Assert.False(shop.activeSelf);
        Assert.NotNull(Ball.transform.Find("Fireball(Clone)"));
        Assert.Equal(0, InitScript.Instance.FireBallBoost);
        Assert.Empty(UnityHost.Exceptions);
    }

    [Fact]
    public void WithAPlainBallLoadedAnEmptyStockOpensNoShop()
    {
        // A ball already tagged "Ball", the tag an active booster gives, makes the fire press with
        // an empty stock open no shop.
        Scene("game", "Ball", Stock(0, 0, 0));

        Press(BoostType.FireBallBoost);

        Assert.False(TestHost.Make("Canvas/BoostShop").activeSelf);
        Assert.Empty(UnityHost.Exceptions);
    }
}
