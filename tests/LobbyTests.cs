/*
 * Exercises the lobby and menus on a test World: the walkthrough from the first screen to the
 * start of a round, ad-look hero upgrades, hero selection and unlocking, renaming with its length
 * and word checks, leaderboard paging over PlayfabManager statistics, the diamond shop with and
 * without coupons, and a few small world components. Builder helpers create the objects each
 * component reads and pass them through Engine.Fill. The cases then click buttons through
 * onClick.Invoke, send Unity messages and step with Engine.Frame or Engine.Run. State in
 * DataManager, PlayerPrefs and TapDaqManager.inst is set and read directly.
 */
using System.Collections.Generic;
using System.Linq;
using CompleteProject;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Tests
{
    using Xunit;

    public class LobbyTests
    {
        static Sprite[] Sprites(int count)
        {
            // Creates blank sprites for the arrays the components index: three per hero and
            // fifteen gun icons for the leaderboard.
            return Enumerable.Range(0, count).Select(i => new Sprite()).ToArray();
        }

        /// <summary>
        /// The fire trigger's ad look, with one upgrade effect per hero.
        /// </summary>
        static adlook AdLook(World world)
        {
            // The ad look lives on the gameOver fire object. Its three upgrade effects start
            // hidden, so a case can see which one an upgrade turns on: index 1 for the fire hero.
            adlook ad = world.gameOver.fire.AddComponent<adlook>();
            ad.alltexiao = new[] { new GameObject("effect1"), new GameObject("effect2"), new GameObject("effect3") };
            foreach (GameObject effect in ad.alltexiao)
            {
                effect.SetActive(false);
            }
            return Engine.Fill(ad);
        }

        static Playerlevel Hero(int layer, adlook ad)
        {
            // The layer picks the hero; the three heroes below use 24, 22 and 23.
            GameObject go = new GameObject("hero" + layer);
            go.layer = layer;
            World.Make("tip (1)", World.Make("Canvas", go.transform).transform).AddComponent<Text>();
            Playerlevel hero = go.AddComponent<Playerlevel>();
            hero.playerSprite = Sprites(3);
            hero.adloo = ad;
            // locks starts hidden, so selecting a locked hero can be seen turning it on.
            Engine.Fill(hero).locks.SetActive(false);
            return hero;
        }

        /// <summary>
        /// The three heroes: move (hero 1), fire (hero 2) and integrity (hero 3).
        /// </summary>
        static Playerlevel[] Heroes(adlook ad)
        {
            Playerlevel[] heroes = { Hero(24, ad), Hero(22, ad), Hero(23, ad) };
            // allPlayers follows the same order as heroes, so index 1 in both is the fire hero.
            // One Frame passes before they are used.
            ad.allPlayers = heroes.Select(h => h.gameObject).ToArray();
            Engine.Frame();
            return heroes;
        }

        [Fact]
        public void TheWalkthroughWalksToTheShopAndItsStartButtonStartsTheRound()
        {
            World world = new World();
            nawplayer walk = world.walkthrough;
            // Places four walk points on a line at z 10, one unit apart in x.
            walk.point = Enumerable.Range(0, 4).Select(i => new GameObject("point" + i).transform).ToArray();
            for (int i = 0; i < 4; i++)
            {
                walk.point[i].position = new Vector3(i, 0, 10);
            }
            NavMeshAgent agent = world.player.GetComponent<NavMeshAgent>();
            // The panels are hidden first, so each one showing is the work of a button.
            World.Hide(walk.panelLevel, walk.scecndPanel, walk.gunshopPanel, walk.panelshoot);

            // The first button hides the first-step UI, shows the level panel and disables the
            // fire trigger's collider.
            walk.newplayerbtn.onClick.Invoke();
            Assert.False(walk.firstTepUI.gameObject.activeSelf);
            Assert.True(walk.panelLevel.gameObject.activeSelf);
            Assert.False(walk.fire.GetComponent<BoxCollider>().enabled);

            // playerbtn sends the agent to point 0 with the move animation on. scecndPanel is
            // still hidden after one second and shown by 3.1 seconds.
            walk.playerbtn.onClick.Invoke();
            Engine.Run(1f);
            Assert.Equal(walk.point[0].position, agent.destination);
            Assert.True(world.player.GetComponent<Animator>().GetBool("ismove"));
            Assert.False(walk.scecndPanel.gameObject.activeSelf);
            Engine.Run(2.1f);
            Assert.True(walk.scecndPanel.gameObject.activeSelf);

            // buyBtn sends the agent on to point 1, and the gun shop shows by 3.1 seconds. bacbtn
            // closes it and enables the fire collider again.
            walk.buyBtn.onClick.Invoke();
            Engine.Run(3.1f);
            Assert.Equal(walk.point[1].position, agent.destination);
            Assert.True(walk.gunshopPanel.gameObject.activeSelf);

            walk.bacbtn.onClick.Invoke();
            Assert.True(walk.fire.GetComponent<BoxCollider>().enabled);
            Assert.False(walk.gunshopPanel.gameObject.activeSelf);

            // fourbtn starts the round: the shoot panel shows, and BulletsPool.instance is the one
            // on gameRoot/gunmanager and hands out an inactive object. gameOver takes the Player,
            // health is 90, UIManager.isplay is false and the walkthrough is hidden.
            walk.fourbtn.onClick.Invoke();
            Assert.True(walk.panelshoot.gameObject.activeSelf);
            Assert.Same(GameObject.Find("gameRoot/gunmanager").GetComponent<BulletsPool>(), BulletsPool.instance);
            Assert.False(BulletsPool.instance.getpoolObj().activeSelf);
            Assert.Same(world.player, world.gameOver.player);
            Assert.Equal(90, world.health.currentHealth);
            Assert.False(GameObject.Find("UI").GetComponent<UIManager>().isplay);
            Assert.False(walk.gameObject.activeSelf);
        }

        [Fact]
        public void TheAdConfirmRunsTheAdLookFirstThenStartsTheRound()
        {
            World world = new World();
            adlook ad = AdLook(world);
            // The loading panel starts hidden so okLook can be seen opening it. okLook also hides
            // fiepanel, enables the fire collider and hides the walkthrough, and the panel closes
            // again within 5.1 seconds.
            ad.panelAdlOaing.SetActive(false);
            Engine.Frame();
            world.walkthrough.okLook.onClick.Invoke();
            Assert.True(ad.panelAdlOaing.activeSelf);
            Assert.False(ad.fiepanel.gameObject.activeSelf);
            Assert.True(world.gameOver.fire.GetComponent<BoxCollider>().enabled);
            Assert.False(world.walkthrough.gameObject.activeSelf);
            Engine.Run(5.1f);
            Assert.False(ad.panelAdlOaing.activeSelf);
        }

        [Fact]
        public void HeroesShowTheirStatsUnlockForDiamondsAndLevelUp()
        {
            World world = new World();
            adlook ad = AdLook(world);
            Playerlevel[] heroes = Heroes(ad);
            Playerlevel fire = heroes[1];
            // The stored attack of 12 for hero 2 is what selecting it must show and copy into
            // DataManager.player.attack.
            DataManager.player.plays_level[2].attack = 12;

            // Selecting the fire hero shows its name, stats and second sprite, and makes it
            // characterId 2. It also shows its lock while it is not yet bought and moves the
            // camera to its p2 point.
            fire.gameObject.SendMessage("OnMouseDown");
            Assert.Equal("火爆孩儿", fire.name.text);
            Assert.Equal("12", fire.atttack.text);
            Assert.Same(fire.playerSprite[1], fire.heal.sprite);
            Assert.Equal(2, DataManager.player.characterId);
            Assert.Equal(12, DataManager.player.attack);
            Assert.True(fire.locks.activeSelf);
            Assert.Equal(fire.p2.position, fire.camera.transform.position);

            // One upgrade raises skillLevel to 2 and attack from 12 to 13, shown in the text, and
            // turns effect 1 on for about two seconds.
            fire.upbtn.onClick.Invoke();
            Assert.Equal(2, DataManager.player.plays_level[2].skillLevel);
            Assert.Equal(13, DataManager.player.plays_level[2].attack);
            Assert.Equal("13", fire.atttack.text);
            Assert.True(ad.alltexiao[1].activeSelf);
            Engine.Run(2.1f);
            Assert.False(ad.alltexiao[1].activeSelf);

            // Unlocking costs 1000. 900 diamonds are refused with buttontip and nothing is taken;
            // 1500 leaves 500, shown in zhuanshi, and the lock goes.
            DataManager.player.diamond = 900;
            World.Hide(fire.buttontip);
            fire.stoplock.onClick.Invoke();
            Assert.True(fire.buttontip.gameObject.activeSelf);
            Assert.Equal(900, DataManager.player.diamond);
            DataManager.player.diamond = 1500;
            fire.stoplock.onClick.Invoke();
            Assert.Equal(500, DataManager.player.diamond);
            Assert.Equal("500", fire.zhuanshi.text);
            Assert.False(fire.locks.activeSelf);

            // UIManager.isplay is set again before each click. The bought fire hero stays
            // unlocked, hero 3 shows its lock, and hero 1 shows none and displays its own name.
            UIManager ui = GameObject.Find("UI").GetComponent<UIManager>();
            ui.isplay = true;
            fire.gameObject.SendMessage("OnMouseDown");
            Assert.False(fire.locks.activeSelf);
            ui.isplay = true;
            heroes[2].gameObject.SendMessage("OnMouseDown");
            Assert.True(heroes[2].locks.activeSelf);
            ui.isplay = true;
            heroes[0].gameObject.SendMessage("OnMouseDown");
            Assert.False(heroes[0].locks.activeSelf);
            Assert.Equal("牧歌少女", heroes[0].name.text);
        }

        [Fact]
        public void ALevelsLastDigitPicksTheStatItRaisesAndSpeedStopsAtSeven()
        {
            World world = new World();
            adlook ad = AdLook(world);
            Heroes(ad);
            DataManager.player.characterId = 3;
            // Each run gives hero 3 a level and calls adl once, which must raise skillLevel by
            // one.
            foreach (int level in new[] { 9, 19, 2 })
            {
                // Level 9 raises speed from 5 to 6, level 19 starting at 6.5 ends at 7, and level
                // 2 raises hp from 100 to 102. Attack stays 10 in all three.
                DataManager.player.plays_level[3] = new playerAttribute { skillLevel = level, speed = level == 19 ? 6.5f : 5f };
                ad.adl();
                playerAttribute hero = DataManager.player.plays_level[3];
                Assert.Equal(level + 1, hero.skillLevel);
                Assert.Equal(level == 9 ? 6f : level == 19 ? 7f : 5f, hero.speed);
                Assert.Equal(10, hero.attack);
                Assert.Equal(level == 2 ? 102 : 100, hero.hp);
            }
        }

        [Fact]
        public void TheRenamePanelOpensOnceAndANameIsKeptOnlyWhenItPasses()
        {
            World world = new World();
            panelmian entry = Engine.Fill(new GameObject("rename").AddComponent<panelmian>());
            setname rename = Engine.Fill(new GameObject("setname").AddComponent<setname>());
            new GameObject("MainTest").AddComponent<MainTest>();
            World.Hide(entry.panelname, entry.tip, rename.SensitiveWarning);
            Engine.Frame();

            // The first click opens the name panel and stores 1 under the "o" key. Later clicks
            // show the tip for about three seconds instead, and even a panelmian made afterwards
            // no longer opens the panel, as the stored key outlives the first one.
            entry.btn.onClick.Invoke();
            Assert.True(entry.panelname.gameObject.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("o"));
            entry.btn.onClick.Invoke();
            Assert.True(entry.tip.gameObject.activeSelf);
            Engine.Run(3.1f);
            Assert.False(entry.tip.gameObject.activeSelf);
            panelmian later = Engine.Fill(new GameObject("rename").AddComponent<panelmian>());
            World.Hide(later.panelname);
            Engine.Frame();
            later.btn.onClick.Invoke();
            Assert.False(later.panelname.gameObject.activeSelf);

            // A word expected to be refused shows SensitiveWarning and leaves rankData.name null.
            // A mixed CJK and Latin name passes, is stored in rankData.name and the name text, and
            // closes the panel.
            rename.inputField.text = "shitty";
            rename.ok.onClick.Invoke();
            Assert.True(rename.SensitiveWarning.gameObject.activeSelf);
            Assert.Null(DataManager.rankData.name);
            rename.inputField.text = "勇者Knight";
            rename.ok.onClick.Invoke();
            Assert.False(rename.SensitiveWarning.gameObject.activeSelf);
            Assert.Equal("勇者Knight", DataManager.rankData.name);
            Assert.Equal("勇者Knight", rename.name.text);
            Assert.False(rename.gameObject.activeSelf);

            rename.gameObject.SetActive(true);
            // Cancel clears the input and closes the panel.
            rename.cancel.onClick.Invoke();
            Assert.Equal("", rename.inputField.text);
            Assert.False(rename.gameObject.activeSelf);
        }

        [Fact]
        public void NamesAreMeasuredInUnitsWithCjkCountingTwoAndKeptUnderFourteen()
        {
            new World();
            setname rename = Engine.Fill(new GameObject("setname").AddComponent<setname>());
            new GameObject("MainTest").AddComponent<MainTest>();
            // getStringLength counts one unit per Latin letter and two per CJK character, so two
            // CJK characters give 4. OnValueChanged accepts 13 units and refuses 14.
            Assert.Equal(0, rename.getStringLength(""));
            Assert.Equal(3, rename.getStringLength("abc"));
            Assert.Equal(4, rename.getStringLength("勇者"));
            Assert.True(rename.OnValueChanged("abcdefghijklm"));
            Assert.False(rename.OnValueChanged("abcdefghijklmn"));
        }

        /// <summary>
        /// The leaderboard's row prefab, with its gun icon prefab.
        /// </summary>
        static listitem Row(World world)
        {
            // The row prefab and its gun icon prefab are parked under world.prefabs. The icon has
            // an Image and a "picture" child Image.
            GameObject icon = World.Make("gunicon", world.prefabs.transform);
            icon.AddComponent<Image>();
            World.Make("picture", icon.transform).AddComponent<Image>();
            listitem item = World.Make("row", world.prefabs.transform).AddComponent<listitem>();
            item.guns = Sprites(15);
            item.gunsImage = icon;
            return Engine.Fill(item);
        }

        /// <summary>
        /// The leaderboard panel; the board holds 45 players scoring 1000-1044.
        /// </summary>
        static panelRank Board(World world)
        {
            listitem row = Row(world);
            // The panel is built inactive, so Unity holds back its Awake until it is activated,
            // after every field below is set.
            GameObject go = new GameObject("panelRank");
            go.SetActive(false);
            panelRank rank = go.AddComponent<panelRank>();
            rank.listItem = row.gameObject;
            rank.gunsUI = Sprites(15);
            rank.gunsImage = row.gunsImage;
            Engine.Fill(rank);
            // Adds colliders to the three hero objects and fire. fire's BoxCollider is what
            // opening the board disables and closing it enables.
            foreach (GameObject hero in new[] { rank.p1, rank.p2, rank.p3 })
            {
                hero.AddComponent<CapsuleCollider>();
            }
            rank.fire.AddComponent<BoxCollider>();
            World.Make("Text", rank.loginCircle.transform).AddComponent<Text>();

            // Makes forty-five submissions: player i scores 1000+i, even players are named "p"+i
            // and odd ones are not, and only player43 has guns, 0 and 12. The current player is
            // player25, ranked 20th because 19 players score above 1025.
            for (int i = 0; i < 45; i++)
            {
                PlayfabManager.playerId = "player" + i;
                DataManager.rankData.name = i % 2 == 0 ? "p" + i : null;
                DataManager.rankData.guns = i == 43 ? new List<int> { 0, 12 } : new List<int>();
                PlayfabManager.SendUserStatistics(new Dictionary<string, int> { { "maxPasses", 1000 + i } });
            }
            PlayfabManager.playerId = "player25";
            return rank;
        }

        static Text Cell(panelRank rank, int row, System.Func<listitem, Text> cell)
        {
            // Reads one Text of the listitem at the given grid row.
            return cell(rank.grid.GetChild(row).GetComponent<listitem>());
        }

        /// <summary>
        /// An upward drag over the list, then the frame that brings the board's answer.
        /// </summary>
        static void Drag(panelRank rank)
        {
            // IMGUI y grows downward, so a press at 100 followed by a drag to 50 is an upward
            // drag. Event.current is set before each OnGUI message.
            Event.current = new Event { type = EventType.MouseDown, mousePosition = new Vector2(0, 100) };
            rank.gameObject.SendMessage("OnGUI");
            Event.current = new Event { type = EventType.MouseDrag, mousePosition = new Vector2(0, 50) };
            rank.gameObject.SendMessage("OnGUI");
            Engine.Frame();
        }

        [Fact]
        public void TheLeaderboardShowsPagesOfTwentyThePlayerAndClearsOnClose()
        {
            World world = new World();
            panelRank rank = Board(world);

            // tocken opens the board and disables fire's collider, and after a Frame the first
            // page of 20 rows is in the grid.
            rank.tocken();
            Engine.Frame();
            Assert.True(rank.gameObject.activeSelf);
            Assert.False(rank.fire.GetComponent<BoxCollider>().enabled);
            Assert.Equal(20, rank.grid.childCount);
            // Row 0 is rank 1: player44, scoring 1044, named p44. Row 1 is player43, which is
            // unnamed so its id shows, with stages 208 and 3 and two gun icons. isonelist is false
            // once the first page has come.
            Assert.Equal("1", Cell(rank, 0, r => r.list).text);
            Assert.Equal("p44", Cell(rank, 0, r => r.ID).text);
            Assert.Equal("player43", Cell(rank, 1, r => r.ID).text);
            Assert.Equal("208", Cell(rank, 1, r => r.bigstage).text);
            Assert.Equal("3", Cell(rank, 1, r => r.smallstage).text);
            Assert.Equal(2, rank.grid.GetChild(1).GetComponent<listitem>().pos.childCount);
            Assert.False(rank.isonelist);

            // After 2.1 seconds the player's own entry shows rank 20 and the name player25.
            Engine.Run(2.1f);
            Assert.Equal("20", rank.level.text);
            Assert.Equal("player25", rank.names.text);
            Assert.Equal("205", rank.bigstate.text);

            // Raising listitem[9], the tenth row, to y 2 before a drag fetches the next page: 40
            // rows, rank 21 in row 20, istwolist false and timer 2. A second drag after raising
            // listitem[29] brings rows up to rank 45, which is player0 with the lowest score.
            rank.listitem[9].position = new Vector3(0, 2, 0);
            Drag(rank);
            Assert.Equal(40, rank.grid.childCount);
            Assert.Equal("21", Cell(rank, 20, r => r.list).text);
            Assert.False(rank.istwolist);
            Assert.Equal(2, rank.timer);
            rank.listitem[29].position = new Vector3(0, 2, 0);
            Drag(rank);
            Assert.Equal("45", Cell(rank, 44, r => r.list).text);
            Assert.Equal("p0", Cell(rank, 44, r => r.ID).text);

            // Closing empties the grid and listitem, sets all five page flags true and timer to 1,
            // hides the panel and enables fire's collider again.
            rank.btn.onClick.Invoke();
            Engine.Frame();
            Assert.Equal(0, rank.grid.childCount);
            Assert.Empty(rank.listitem);
            Assert.True(rank.isonelist && rank.istwolist && rank.idthreelist && rank.isfourlist && rank.isfive);
            Assert.Equal(1, rank.timer);
            Assert.False(rank.gameObject.activeSelf);
            Assert.True(rank.fire.GetComponent<BoxCollider>().enabled);
        }

        [Fact]
        public void AfterTheLastPageTheBoardAsksNoMoreAndOpensAgainWithOneSetOfIcons()
        {
            World world = new World();
            panelRank rank = Board(world);
            // Fifty-five low scorers (45 to 99) bring the board to 100 players. player43 is
            // current, so its two gun icons go in pos.
            for (int i = 45; i < 100; i++)
            {
                PlayfabManager.playerId = "player" + i;
                PlayfabManager.SendUserStatistics(new Dictionary<string, int> { { "maxPasses", i } });
            }
            PlayfabManager.playerId = "player43";
            rank.tocken();
            Engine.Run(2.1f);
            for (int page = 1; page <= 5; page++)
            {
                // The raised row is 20×page−11, giving 9, 29, 49, 69 and 89: the tenth row of each
                // loaded page. Five pages fill all 100 rows.
                rank.listitem[20 * page - 11].position = new Vector3(0, 2, 0);
                Drag(rank);
            }
            Assert.Equal(100, rank.grid.childCount);
            Assert.Equal(2, rank.pos.childCount);

            rank.btn.onClick.Invoke();
            Engine.Frame();
            // Reopening loads one page of 20 again, and pos still holds only two icons, not a
            // second pair.
            rank.tocken();
            Engine.Run(2.1f);
            Assert.Equal(20, rank.grid.childCount);
            Assert.Equal(2, rank.pos.childCount);
        }

        [Fact]
        public void ARowShowsRankNameOrIdStagesAndCupsForTheFirstThree()
        {
            World world = new World();
            GameObject row = Row(world).gameObject;
            foreach (int position in new[] { 1, 2, 3, 4 })
            {
                // Each row shows its position. Positions 1, 2 and 3 show the gold, silver and
                // bronze cup, and position 4 hides the cup image.
                listitem item = GameObject.Instantiate(row).GetComponent<listitem>();
                item.RefreshData(position, "name", "id", 13, new List<int>());
                Assert.Equal(position.ToString(), item.list.text);
                Sprite cup = new[] { item.gold, item.silver, item.bronze, null }[position - 1];
                Assert.Equal(position < 4, item.cupImage.gameObject.activeSelf);
                if (cup != null)
                {
                    Assert.Same(cup, item.cupImage.sprite);
                }
            }
        }

        static zhuanshishop Shop()
        {
            // Built inactive like the board, with five count, price, unit and button entries, so
            // the shop's Awake runs only on activation; a Frame follows.
            GameObject go = new GameObject("zhuanshishop");
            go.SetActive(false);
            zhuanshishop shop = go.AddComponent<zhuanshishop>();
            shop.zhuanshiCount = Enumerable.Range(0, 5).Select(i => World.Make("count" + i, go.transform).AddComponent<Text>()).ToArray();
            shop.btnText = Enumerable.Range(0, 5).Select(i => World.Make("price" + i, go.transform).AddComponent<Text>()).ToArray();
            shop.danwei = Enumerable.Range(0, 5).Select(i => World.Make("unit" + i, go.transform).AddComponent<Text>()).ToArray();
            shop.btn = Enumerable.Range(0, 5).Select(i => World.Make("buy" + i, go.transform).AddComponent<Button>()).ToArray();
            Engine.Fill(shop);
            World.Hide(shop.tip, shop.buytip, shop.quantip);
            go.SetActive(true);
            Engine.Frame();
            return shop;
        }

        [Fact]
        public void TheDiamondShopShowsTheNoticeUnpaidAndBuysWithCouponsWhenSet()
        {
            new World();
            zhuanshishop unpaid = Shop();
            // Without coupon data, the shop shows prices with the currency prefix. Buying shows
            // tip for about three seconds while diamonds stay at 0.
            Assert.Equal("60钻石", unpaid.zhuanshiCount[0].text);
            Assert.Equal("328", unpaid.btnText[4].text);
            Assert.Equal("￥:", unpaid.danwei[0].text);
            unpaid.btn[1].onClick.Invoke();
            Assert.True(unpaid.tip.gameObject.activeSelf);
            Assert.Equal(0, DataManager.player.diamond);
            Engine.Run(3.1f);
            Assert.False(unpaid.tip.gameObject.activeSelf);

            // With TapDaqManager's enjoy data set and 40 unused coupons, a fresh shop shows
            // quantip and the coupon label. Pack 1 costs 30 coupons (40 down to 10) for 300
            // diamonds, and a second buy with 10 left shows buytip and takes nothing.
            TapDaqManager.inst.hasGetEnjoyData = true;
            TapDaqManager.inst.isChi = true;
            TapDaqManager.inst.enjoy.enjoyId = 1;
            TapDaqManager.inst.enjoy.isActivate = 1;
            TapDaqManager.inst.enjoy.unusedCoupons = 40;
            zhuanshishop paid = Shop();
            Assert.True(paid.quantip.gameObject.activeSelf);
            Assert.Equal("畅享券：", paid.danwei[0].text);
            paid.btn[1].onClick.Invoke();
            Assert.Equal(10f, TapDaqManager.inst.enjoy.unusedCoupons);
            Assert.Equal(300, DataManager.player.diamond);
            paid.btn[1].onClick.Invoke();
            Assert.True(paid.buytip.gameObject.activeSelf);
            Assert.Equal(10f, TapDaqManager.inst.enjoy.unusedCoupons);
        }

        [Fact]
        public void ACouponPickupAddsCouponsShowsTheTextAndGoes()
        {
            World world = new World();
            // The text prefab sits under world.prefabs. Picking the coupon up adds one coupon,
            // destroys the pickup and shows a clone of the text under UI/MenuCanvas/Panel1, which
            // is gone after 1.6 seconds.
            GameObject text = new GameObject("couponText");
            text.transform.SetParent(world.prefabs.transform);
            text.AddComponent<Text>();
            GameObject pickup = new GameObject("coupon");
            pickup.AddComponent<Ontriggle>().tip = text;
            Engine.Frame();

            pickup.SendMessage("OnTriggerEnter", DungeonTests.Body(world));
            Engine.Frame();
            Assert.Equal(1f, TapDaqManager.inst.enjoy.unusedCoupons);
            Assert.Null(GameObject.Find("coupon"));
            Transform shown = GameObject.Find("UI/MenuCanvas/Panel1").transform.Find("couponText(Clone)");
            Assert.Equal("畅享券+1", shown.GetComponent<Text>().text);
            Engine.Run(1.6f);
            Assert.Null(GameObject.Find("UI/MenuCanvas/Panel1").transform.Find("couponText(Clone)"));
        }

        [Fact]
        public void DoorsCloseAndEffectsTakeTheirRotationFlags()
        {
            World world = new World();
            // The door's renderer starts off. With ismove set, one Frame turns it on and moves the
            // door from the origin to (0, 0, 2), halfway to its target at (0, 0, 4).
            GameObject door = new GameObject("door");
            door.AddComponent<MeshRenderer>().enabled = false;
            doormove move = door.AddComponent<doormove>();
            move.target = new GameObject("target");
            move.target.transform.position = new Vector3(0, 0, 4);
            move.ismove = true;
            Engine.Frame();
            Assert.True(door.GetComponent<MeshRenderer>().enabled);
            Assert.Equal(new Vector3(0, 0, 2), door.transform.position);

            GameObject effect = new GameObject("effect");
            effect.transform.SetParent(world.prefabs.transform);
            // Each spawner is turned 45 degrees. With no flag the effect is an unparented clone
            // facing 45; with isrotate it is a child facing 90; with isro it is a child facing
            // 180.
            foreach (int flag in new[] { 0, 1, 2 })
            {
                GameObject at = new GameObject("creatdoor" + flag);
                at.transform.rotation = Quaternion.Euler(0, 45, 0);
                creatdoor spawn = at.AddComponent<creatdoor>();
                spawn.texiao = effect;
                spawn.isrotate = flag == 1;
                spawn.isro = flag == 2;
                Engine.Frame();
                GameObject made = flag == 0 ? GameObject.Find("effect(Clone)") : at.transform.GetChild(0).gameObject;
                Assert.Equal(flag == 0 ? null : at.transform, made.transform.parent);
                Vector3 facing = Quaternion.Euler(0, new[] { 45, 90, 180 }[flag], 0) * Vector3.forward;
                Assert.True(Vector3.Distance(facing, made.transform.forward) < 0.001f);
            }
        }

        [Fact]
        public void SmallWorldPiecesDoTheirPart()
        {
            World world = new World();
            GameObject corridor = new GameObject("zoulang");
            corridor.transform.SetParent(world.prefabs.transform);
            GameObject stub = new GameObject("self");
            stub.AddComponent<collisionself>().zoulang = corridor;
            GameObject point = new GameObject("point");
            point.tag = "point";
            point.transform.position = new Vector3(10, 0, 0);
            // A collision with a "point" at (10, 0, 0) hides the stub and places a corridor clone
            // at (5.3, -0.5, 0) facing +x.
            stub.SendMessage("OnCollisionEnter", new Collision(point));
            Assert.False(stub.activeSelf);
            GameObject placed = GameObject.Find("zoulang(Clone)");
            Assert.Equal(new Vector3(5.3f, -0.5f, 0), placed.transform.position);
            Assert.True(Vector3.Distance(new Vector3(1, 0, 0), placed.transform.forward) < 0.001f);

            // The collision hint shows its tips while the Player is in its trigger and hides them
            // on exit.
            collision hint = Engine.Fill(new GameObject("collision").AddComponent<collision>());
            World.Hide(hint.tips);
            hint.gameObject.SendMessage("OnTriggerEnter", DungeonTests.Body(world));
            Assert.True(hint.tips.gameObject.activeSelf);
            hint.gameObject.SendMessage("OnTriggerExit", DungeonTests.Body(world));
            Assert.False(hint.tips.gameObject.activeSelf);

            paneltoshop panels = Engine.Fill(new GameObject("paneltoshop").AddComponent<paneltoshop>());
            Engine.Frame();
            World.Hide(panels.panelzhuanshishop);
            // ok opens the diamond shop and hides panelIsmove, healPanel and movepael. buttonback
            // brings healPanel and movepael back and hides the shop, and back hides panelIsmove.
            panels.ok.onClick.Invoke();
            Assert.False(panels.panelIsmove.gameObject.activeSelf);
            Assert.True(panels.panelzhuanshishop.gameObject.activeSelf);
            Assert.False(panels.healPanel.gameObject.activeSelf || panels.movepael.gameObject.activeSelf);
            panels.buttonback.onClick.Invoke();
            Assert.False(panels.panelzhuanshishop.gameObject.activeSelf);
            Assert.True(panels.healPanel.gameObject.activeSelf && panels.movepael.gameObject.activeSelf);
            panels.panelIsmove.gameObject.SetActive(true);
            panels.back.onClick.Invoke();
            Assert.False(panels.panelIsmove.gameObject.activeSelf);

            GameObject label = new GameObject("score");
            label.AddComponent<Text>();
            label.AddComponent<ScoreManager>();
            // After a Frame, ScoreManager writes the static score into the Text as "$: " followed
            // by the number.
            ScoreManager.score = 25;
            Engine.Frame();
            Assert.Equal("$: 25", label.GetComponent<Text>().text);

            // global:: is needed because using Xunit inside the namespace makes a plain Assert
            // mean Xunit.Assert. The top-level Assert.Be passes on true and throws an Exception
            // carrying the formatted message on false.
            global::Assert.Be(true, "never {0}", 1);
            System.Exception thrown = Assert.Throws<System.Exception>(() => global::Assert.Be(false, "stage {0} of {1}", 2, 5));
            Assert.Equal("stage 2 of 5", thrown.Message);

            GameObject gun = new GameObject("shootfire");
            gun.AddComponent<shootfire>();
            World.Make("fire", gun.transform).SetActive(false);
            Engine.Frame();
            // shoot turns on the "fire" child.
            gun.GetComponent<shootfire>().shoot();
            Assert.True(gun.transform.GetChild(0).gameObject.activeSelf);
        }
    }
}
