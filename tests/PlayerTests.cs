/*
 * Drives the player in a dungeon World through damage, death and revival, buffs, coins, shop
 * items, weapon pickups, chests, the laser gauge, skill bullets, movement and sound. Each test
 * enters a fresh dungeon through DungeonTests.Enter. It triggers behaviour by invoking a button,
 * setting Input axes, or sending OnTriggerEnter or OnTriggerExit with DungeonTests.Body(world). It
 * then advances time with Engine.Frame or Engine.Run before asserting. The helpers at the top
 * build pickups and shop items and run the touch-and-buy sequence the shop tests share;
 * DataManager.player is the static record many of them read and write.
 */
using System.Linq;
using CompleteProject;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Tests
{
    using Xunit;

    public class PlayerTests
    {
        /// <summary>
        /// Looks up a child of world.menu by its slash-separated path. The tests use it for the buy
        /// button, the skills grid and the chest panels.
        /// </summary>
        static GameObject Panel(World world, string path)
        {
            return world.menu.Find(path).gameObject;
        }

        /// <summary>
        /// Copies the prefab and touches the copy with DungeonTests.Body, with a frame on each
        /// side. The pickup has run a frame before the contact, and its effects, such as its own
        /// removal, can be checked right after.
        /// </summary>
        static GameObject Touch(World world, GameObject prefab)
        {
            GameObject pickup = GameObject.Instantiate(prefab);
            Engine.Frame();
            pickup.SendMessage("OnTriggerEnter", DungeonTests.Body(world));
            Engine.Frame();
            return pickup;
        }

        /// <summary>
        /// An item on the shop floor, with the tag the player's trigger reads.
        /// </summary>
        static GameObject Item(string tag)
        {
            GameObject item = new GameObject(tag);
            item.tag = tag;
            // This collider is what the tests pass to the player's OnTriggerEnter and
            // OnTriggerExit.
            item.AddComponent<BoxCollider>();
            return item;
        }

        /// <summary>
        /// Builds a weapon pickup of type T tagged weapon. The object stays inactive while the
        /// component is added and its public price field is set by reflection, so the price is in
        /// place when it becomes active. A T without a field named price makes GetField return null
        /// and SetValue throw.
        /// </summary>
        static T Pickup<T>(int price) where T : MonoBehaviour, new()
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.tag = "weapon";
            go.AddComponent<BoxCollider>();
            go.SetActive(false);
            T weapon = go.AddComponent<T>();
            typeof(T).GetField("price").SetValue(weapon, price);
            go.SetActive(true);
            Engine.Frame();
            return weapon;
        }

        /// <summary>
        /// Touches the pickup, presses the shop's buy button and runs a frame. A purchase that is
        /// refused shows the tip instead, which the weapon tests check.
        /// </summary>
        static void Buy(World world, MonoBehaviour pickup)
        {
            pickup.gameObject.SendMessage("OnTriggerEnter", DungeonTests.Body(world));
            Panel(world, "Panel/buy").GetComponent<Button>().onClick.Invoke();
            Engine.Frame();
        }

        [Fact]
        public void DamageKillsThePlayerOnceAndGameOverPaysSavesAndSendsANewBest()
        {
            World world = DungeonTests.Enter();
            PlayfabManager.playerId = "death-test";
            DataManager.player.gold = 9;
            DataManager.player.gunsId.Add(3);
            // 30 damage from the full 100 leaves 70, and the slider and the saved hp follow the
            // same number.
            world.health.TakeDamage(30);
            Assert.Equal(70, world.health.currentHealth);
            Assert.Equal(70f, world.health.healthSlider.value);
            Assert.Equal(70, DataManager.player.hp);

            // 80 more takes health below zero and the further 10 lands on a dead player. The
            // checks below show death turned off movement, shooting and the muzzle flash.
            world.health.TakeDamage(80);
            world.health.TakeDamage(10);
            Assert.False(world.player.GetComponent<PlayerMovement>().enabled);
            Assert.False(world.player.GetComponentInChildren<PlayerShooting>().enabled);
            Assert.False(world.player.transform.Find("gun/flash").gameObject.activeSelf);
            Engine.Frame();

            Assert.True(world.gameOver.overPanel.activeSelf);
            Assert.False(world.gameOver.movepanel.activeSelf);
            // Death converts the 9 gold into 4 diamonds, moves the run's guns into rankData.guns
            // and empties gunsId. The JSON stored under the player key already holds the new
            // diamond count.
            Assert.Equal(4, DataManager.player.diamond);
            Assert.Equal(6, DataManager.rankData.maxSceneLevel);
            Assert.Equal(new[] { 3 }, DataManager.rankData.guns);
            Assert.Empty(DataManager.player.gunsId);
            Assert.True(DataManager.player.gameover);
            Assert.Contains("\"diamond\":4", PlayerPrefs.GetString("player"));
            // The reached stage of 6 comes back as the first leaderboard entry. Clearing the list
            // keeps it out of later tests.
            PlayfabManager.getLeaderboardAroud(count => { });
            Engine.Frame();
            Assert.Equal(6, PlayfabManager.rankAroundList[0].maxSceneLevel);
            PlayfabManager.rankAroundList.Clear();

            // Starting anew adds no diamonds, because the gold was already converted at death.
            world.gameOver.newstart.onClick.Invoke();
            Assert.Equal(4, DataManager.player.diamond);
            Assert.Equal(0, DataManager.player.gold);
        }

        /// <summary>
        /// One physics step with the right axis held: true when the hero moved.
        /// </summary>
        static bool Moves(World world)
        {
            float x = world.player.transform.position.x;
            Input.axes["Horizontal"] = 1;
            Engine.Frame();
            Input.axes["Horizontal"] = 0;
            return world.player.transform.position.x != x;
        }

        [Fact]
        public void NoBestNoLeaderboardAndRevivesByDiamondsOrAdThenBackToTheLobby()
        {
            World world = DungeonTests.Enter();
            PlayfabManager.playerId = "revive-test";
            // A stored best of 10 is above what this run reaches, so the leaderboard entry below
            // stays at 0.
            DataManager.rankData.maxSceneLevel = 10;
            world.health.TakeDamage(100);
            Engine.Frame();
            PlayfabManager.getLeaderboardAroud(count => { });
            Engine.Frame();
            Assert.Equal(0, PlayfabManager.rankAroundList[0].maxSceneLevel);
            PlayfabManager.rankAroundList.Clear();
            Assert.False(Moves(world));

            // With 150 diamonds only the tip shows and health stays 0. With 250 the revive leaves
            // 50, so it costs 200. It restores 100 health, swaps the over panel for the shooting
            // panel and gives movement back.
            DataManager.player.diamond = 150;
            world.gameOver.restarBtn.onClick.Invoke();
            Assert.True(world.gameOver.restartip.gameObject.activeSelf);
            Assert.Equal(0, world.health.currentHealth);
            DataManager.player.diamond = 250;
            world.gameOver.restarBtn.onClick.Invoke();
            Assert.Equal(50, DataManager.player.diamond);
            Assert.Equal(100, world.health.currentHealth);
            Assert.False(world.gameOver.overPanel.activeSelf);
            Assert.True(world.gameOver.shootpanel.activeSelf);
            Assert.True(Moves(world));

            // Setting currentHealth straight to 0, rather than through TakeDamage, leaves the
            // diamonds at 50 after a frame.
            world.health.currentHealth = 0;
            Engine.Frame();
            Assert.Equal(50, DataManager.player.diamond);

            // A second dungeon checks the ad path: the ad button opens the ad panel, and its
            // button revives to 100.
            World again = DungeonTests.Enter();
            again.health.TakeDamage(100);
            Engine.Frame();
            again.gameOver.adbutttton.onClick.Invoke();
            Assert.True(again.gameOver.adpanel.gameObject.activeSelf);
            again.gameOver.adbtn.onClick.Invoke();
            Assert.Equal(100, again.health.currentHealth);
            Assert.False(again.gameOver.overPanel.activeSelf);
            Assert.True(Moves(again));

            // The over-panel button loads scene index 0.
            again.gameOver.overpanelbtn.onClick.Invoke();
            Assert.Equal(0, UnityEngine.SceneManagement.SceneManager.loadedIndex);
        }

        [Fact]
        public void ABuffPickupAppliesItsTypeUntilItRunsOutAndTheAltarGivesOneBuff()
        {
            World world = DungeonTests.Enter();
            PlayerShooting gun = world.player.GetComponentInChildren<PlayerShooting>();
            Transform grid = Panel(world, "Panel/jinengliebiao/grid").transform;
            // The picked-up buff disappears and adds one entry to the skills grid. Damage per shot
            // goes from 20 to 30 and, after 15.1 seconds, back to 20 with the entry gone.
            GameObject pickup = Touch(world, world.buff);
            Assert.Null(GameObject.Find(pickup.name));
            Assert.Equal(1, grid.childCount);
            Assert.Equal("15秒内增加50%攻击力", grid.GetChild(0).Find("Text").GetComponent<Text>().text);
            Assert.Equal(30, gun.damagePerShot);
            Engine.Run(15.1f);
            Assert.Equal(20, gun.damagePerShot);
            Assert.Equal(0, grid.childCount);

            // The shengtan altar, given the buff prefab, answers two touches with a single buff
            // object, placed one unit along x and z from the player.
            GameObject altar = new GameObject("altar");
            altar.AddComponent<shengtan>().buff = new[] { world.buff };
            altar.SendMessage("OnTriggerEnter", DungeonTests.Body(world));
            altar.SendMessage("OnTriggerEnter", DungeonTests.Body(world));
            GameObject given = Assert.Single(GameObject.FindGameObjectsWithTag("buff"));
            Assert.Equal(world.player.transform.position + new Vector3(1, 0, 1), given.transform.position);
        }

        [Fact]
        public void ATimedLifeBuffTakesBackOnlyWhatIsLeftOfItsBonusAndNothingAtTheCap()
        {
            World world = DungeonTests.Enter();
            // From 70, Addlife15 lifts the maximum to 150. The 20 damage taken during the buff
            // comes out of its bonus, so at its end the maximum is back at 100 and health and
            // slider read 70.
            world.health.TakeDamage(30);
            world.health.item(ItemType.Addlife15);
            Assert.Equal(150, world.health.startingHealth);
            world.health.TakeDamage(20);
            Engine.Run(15.1f);
            Assert.Equal(100, world.health.startingHealth);
            Assert.Equal(70, world.health.currentHealth);
            Assert.Equal(70f, world.health.healthSlider.value);

            // The 60 damage uses up the whole Addlife30 bonus, so its end takes nothing back, and
            // the asserted 45 is the health left after the hit.
            world.health.item(ItemType.Addlife30);
            world.health.TakeDamage(60);
            Engine.Run(30.1f);
            Assert.Equal(100, world.health.startingHealth);
            Assert.Equal(45, world.health.currentHealth);

            // With regeneration running alongside the buff, health ends at the normal 100 maximum.
            world.health.item(ItemType.Addlife15);
            world.health.item(ItemType.life15);
            Engine.Run(15.1f);
            Assert.Equal(100, world.health.currentHealth);

            // These buffs overlap. Addlife15's end takes back the 30 of its bonus that the 20
            // damage left, giving 135 while Addlife30 runs. Addlife30's end then returns the
            // maximum and health to 100.
            world.health.item(ItemType.Addlife15);
            world.health.TakeDamage(20);
            world.health.item(ItemType.Addlife30);
            Engine.Run(15.1f);
            Assert.Equal(135, world.health.currentHealth);
            Engine.Run(15f);
            Assert.Equal(100, world.health.startingHealth);
            Assert.Equal(100, world.health.currentHealth);

            // Ten Addlife items push the maximum to the 200 cap. The timed buffs added on top then
            // raise nothing and take nothing back when they end, and ten grid entries remain.
            for (int i = 0; i < 10; i++)
            {
                world.health.item(ItemType.Addlife);
            }
            world.health.item(ItemType.Addlife15);
            world.health.item(ItemType.Addlife30);
            world.health.item(ItemType.Addlife60);
            Engine.Run(60.1f);
            Assert.Equal(200, world.health.startingHealth);
            Assert.Equal(200, world.health.currentHealth);
            Assert.Equal(10, Panel(world, "Panel/jinengliebiao/grid").transform.childCount);
        }

        [Fact]
        public void RegenerationStopsAtTheMaximum()
        {
            World world = DungeonTests.Enter();
            // From 88, regeneration reaches 98 after 2.1 seconds but stops at 100 rather than
            // going past it, leaving no grid entry.
            world.health.TakeDamage(12);
            world.health.item(ItemType.life15);
            Engine.Run(2.1f);
            Assert.Equal(98, world.health.currentHealth);
            Engine.Run(2.5f);
            Assert.Equal(100, world.health.currentHealth);
            Assert.Equal(0, Panel(world, "Panel/jinengliebiao/grid").transform.childCount);
        }

        [Fact]
        public void CoinsAddGoldAndTheMagnetPullsNearCoins()
        {
            World world = DungeonTests.Enter();
            // One coin adds one gold and leaves no gold-tagged object behind.
            Touch(world, world.coin);
            Assert.Equal(1, DataManager.player.gold);
            Assert.Empty(GameObject.FindGameObjectsWithTag("gold"));

            // After a second, a coin 0.5 units away ends within 0.01 of a point half a unit off
            // the player on each axis. One 3 units away has not moved.
            GameObject near = GameObject.Instantiate(world.coin, world.player.transform.position + new Vector3(0.5f, 0, 0), Quaternion.identity);
            GameObject far = GameObject.Instantiate(world.coin, world.player.transform.position + new Vector3(3, 0, 0), Quaternion.identity);
            Engine.Run(1f);
            Vector3 target = world.player.transform.position + new Vector3(0.5f, 0.5f, 0.5f);
            Assert.True(Vector3.Distance(near.transform.position, target) < 0.01f);
            Assert.Equal(3f, Vector3.Distance(far.transform.position, world.player.transform.position), 3);
        }

        [Fact]
        public void GoldPaysForTheBottleAndTheFlashbangOrShowsTheTip()
        {
            World world = DungeonTests.Enter();
            GameObject buy = Panel(world, "Panel/buy");
            GameObject bottle = Item("bottle");
            // With 10 gold the bottle is refused: the tip shows and gold stays 10.
            DataManager.player.gold = 10;
            world.player.SendMessage("OnTriggerEnter", bottle.GetComponent<Collider>());
            buy.GetComponent<Button>().onClick.Invoke();
            Assert.True(world.health.tip.gameObject.activeSelf);
            Assert.Equal(10, DataManager.player.gold);

            DataManager.player.gold = 60;
            world.health.TakeDamage(40);
            // A weapon is touched and then the bottle, without pressing buy in between. The bottle
            // is what gets bought: 60 gold drops to 35, a bottle cost of 25, and health goes from
            // 60 to 100.
            Pickup<Weapon_B_w>(30).gameObject.SendMessage("OnTriggerEnter", DungeonTests.Body(world));
            world.player.SendMessage("OnTriggerEnter", bottle.GetComponent<Collider>());
            Assert.True(buy.activeSelf);
            buy.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(100, world.health.currentHealth);
            Assert.Equal(35, DataManager.player.gold);
            // Leaving the bottle's trigger and running a frame removes every bottle-tagged object.
            world.player.SendMessage("OnTriggerExit", bottle.GetComponent<Collider>());
            Engine.Frame();
            Assert.Empty(GameObject.FindGameObjectsWithTag("bottle"));

            GameObject flashbang = Item("flashbang");
            PlayerShooting gun = world.player.GetComponentInChildren<PlayerShooting>();
            // The skill3 panel is hidden first so the check below shows the flashbang turned it
            // on. The flashbang costs 20 (35 to 15) and sets one charge shown as 1.
            Panel(world, "Panel/skill3").SetActive(false);
            world.player.SendMessage("OnTriggerEnter", flashbang.GetComponent<Collider>());
            buy.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(15, DataManager.player.gold);
            Assert.Equal(1, gun.time);
            Assert.Equal("1", gun.times.text);
            Assert.True(Panel(world, "Panel/skill3").activeSelf);
        }

        [Fact]
        public void TheBottleFillsUpFromHalfHealthAndHealsHalfBelowIt()
        {
            World world = DungeonTests.Enter();
            DataManager.player.gold = 100;
            // 50 damage leaves exactly half, and the bottle fills to 100. 70 damage leaves 30, and
            // the bottle adds 50 for 80. The 100 gold covers both purchases.
            foreach (int damage in new[] { 50, 70 })
            {
                world.health.currentHealth = 100;
                world.health.TakeDamage(damage);
                GameObject bottle = Item("bottle");
                world.player.SendMessage("OnTriggerEnter", bottle.GetComponent<Collider>());
                Panel(world, "Panel/buy").GetComponent<Button>().onClick.Invoke();
                world.player.SendMessage("OnTriggerExit", bottle.GetComponent<Collider>());
                Assert.Equal(damage == 50 ? 100 : 80, world.health.currentHealth);
                Assert.Equal(world.health.currentHealth, world.health.healthSlider.value);
                Assert.Equal(world.health.currentHealth, DataManager.player.hp);
            }
        }

        [Fact]
        public void WeaponPickupsSpendGoldAndEquipThroughTheGunManager()
        {
            World world = DungeonTests.Enter();
            gunmanager guns = GameObject.Find("gameRoot/gunmanager").GetComponent<gunmanager>();
            Text tip = world.player.transform.Find("Canvas/tip").GetComponent<Text>();
            Weapon_B_w rifle = Pickup<Weapon_B_w>(30);
            // 20 gold is short of the 30 price: the tip shows and no gun is added.
            DataManager.player.gold = 20;
            Buy(world, rifle);
            Assert.True(tip.gameObject.activeSelf);
            Assert.Empty(DataManager.player.gunsId);

            // At 50 gold the purchase costs 30 and adds gun id 3. It switches the gun manager to
            // buGun_w, mounts gun3 under gunpoint and removes the pickup.
            DataManager.player.gold = 50;
            Buy(world, rifle);
            Assert.Equal(20, DataManager.player.gold);
            Assert.Equal(new[] { 3 }, DataManager.player.gunsId);
            Assert.Equal(guntype.buGun_w, guns.guntype);
            Assert.Equal("gun3(Clone)", world.player.transform.Find("gunpoint").GetChild(0).gameObject.name);
            Assert.Null(GameObject.Find("Weapon_B_w"));

            // The laser pickup for 10 adds id 10 and mounts its beam under gunpoint_j, inactive
            // until fired.
            Buy(world, Pickup<Weapon_j_b>(10));
            Assert.Equal(10, DataManager.player.gold);
            Assert.Equal(new[] { 3, 10 }, DataManager.player.gunsId);
            GameObject beam = world.player.transform.Find("gunpoint_j/Eff-Bullet-J-01(Clone)").gameObject;
            Assert.False(beam.activeSelf);
            Assert.Equal(guntype.lasergun_b, guns.guntype);

            // A second Weapon_B_w, even at price 0, is refused with the tip text, and the list is
            // unchanged.
            Weapon_B_w again = Pickup<Weapon_B_w>(0);
            Buy(world, again);
            Assert.Equal("已经有这把枪了", tip.text);
            Assert.Equal(new[] { 3, 10 }, DataManager.player.gunsId);
        }

        [Fact]
        public void AtThreeGunsANewOneTakesThePlaceOfTheGunHeld()
        {
            World world = DungeonTests.Enter();
            // With three guns and id 2 held, a new gun for 30 replaces the held one: 2 leaves the
            // list, and 1 is appended and becomes current.
            DataManager.player.gunsId.AddRange(new[] { 0, 2, 3 });
            DataManager.player.currentGunsId = 2;
            DataManager.player.gold = 100;
            Buy(world, Pickup<Weapon_B_c>(30));
            Assert.Equal(70, DataManager.player.gold);
            Assert.Equal(new[] { 0, 3, 1 }, DataManager.player.gunsId);
            Assert.Equal(1, DataManager.player.currentGunsId);
            Assert.Equal("gun1(Clone)", world.player.transform.Find("gunpoint").GetChild(0).gameObject.name);

            // Weapon_j_c takes the held slot the same way, giving 11 in place of 1. The Weapon_B_w
            // after it is id 3, already owned, so it is refused with the tip and gold stays at 40.
            Buy(world, Pickup<Weapon_j_c>(30));
            Buy(world, Pickup<Weapon_B_w>(30));
            Assert.Equal(40, DataManager.player.gold);
            Assert.Equal(new[] { 0, 3, 11 }, DataManager.player.gunsId);
            Assert.True(world.player.transform.Find("Canvas/tip").gameObject.activeSelf);
        }

        [Fact]
        public void AChestOpensOnceDropsItsRewardAndGoesWhenClosed()
        {
            World world = DungeonTests.Enter();
            // This untouched chest shows below that closing the reward removes only the opened
            // chest.
            GameObject unopened = GameObject.Instantiate(world.chest);
            // The first touch opens the reward panel with a count of 6 and drops six coins; a
            // second touch drops no more.
            GameObject chest = Touch(world, world.chest);
            Assert.True(Panel(world, "adreword").activeSelf);
            Assert.Equal("6", Panel(world, "adreword/ad/count").GetComponent<Text>().text);
            Assert.Equal(6, GameObject.FindGameObjectsWithTag("gold").Length);
            chest.SendMessage("OnTriggerEnter", DungeonTests.Body(world));
            Assert.Equal(6, GameObject.FindGameObjectsWithTag("gold").Length);

            Panel(world, "adreword/Bu").GetComponent<Button>().onClick.Invoke();
            Engine.Frame();
            Assert.False(Panel(world, "adreword").activeSelf);
            Assert.Equal(new[] { unopened }, GameObject.FindGameObjectsWithTag("box"));

            // With isr1 set and rate given as 0 and 1, opening this chest drops a single weapon.
            GameObject gunChest = GameObject.Instantiate(world.chest);
            Engine.Frame();
            boxManager box = gunChest.GetComponent<boxManager>();
            box.isr1 = true;
            box.rate = new[] { 0, 1 };
            gunChest.SendMessage("OnTriggerEnter", DungeonTests.Body(world));
            Assert.Single(GameObject.FindGameObjectsWithTag("weapon"));
        }

        [Fact]
        public void AChestTimerShowsTheAdOrDropsAndTheLookButtonWaitsForTheAd()
        {
            World world = DungeonTests.Enter();
            GameObject adPanel = Panel(world, "adpanel");
            bool ad = false, drop = false;
            // timer(null) either keeps the chest and shows the ad panel, or removes it and drops 3
            // coins. The loop repeats on fresh chests, up to 200 times, until both outcomes have
            // been seen. Each chest is destroyed and a frame run so the box and coin counts start
            // clean.
            for (int i = 0; i < 200 && !(ad && drop); i++)
            {
                adPanel.SetActive(false);
                GameObject chest = GameObject.Instantiate(world.chest);
                Engine.Frame();
                int coins = GameObject.FindGameObjectsWithTag("gold").Length;
                chest.GetComponent<boxManager>().timer(null);
                Engine.Frame();
                bool kept = GameObject.FindGameObjectsWithTag("box").Contains(chest);
                Assert.Equal(kept, adPanel.activeSelf);
                Assert.Equal(kept ? coins : coins + 3, GameObject.FindGameObjectsWithTag("gold").Length);
                ad |= kept;
                drop |= !kept;
                GameObject.Destroy(chest);
                Engine.Frame();
            }
            Assert.True(ad && drop);

            // A spare chest stays in the scene to show that the back button removes only the
            // waiting one.
            GameObject other = GameObject.Instantiate(world.chest);
            GameObject waiting;
            // Repeats until timer(null) takes the ad branch, so waiting holds a chest kept for the
            // ad.
            do
            {
                adPanel.SetActive(false);
                waiting = GameObject.Instantiate(world.chest);
                Engine.Frame();
                waiting.GetComponent<boxManager>().timer(null);
                Engine.Frame();
            }
            while (!adPanel.activeSelf);
            // This touch comes before the ad is watched, and the coin count is taken after it. The
            // 6 coins checked below therefore come from the touch after the ad.
            waiting.SendMessage("OnTriggerEnter", DungeonTests.Body(world));
            int before = GameObject.FindGameObjectsWithTag("gold").Length;
            // The look button shows the circle under Panel1, which is gone after 15.1 seconds.
            Panel(world, "adpanel/boximage/look").GetComponent<Button>().onClick.Invoke();
            Assert.True(Panel(world, "Panel1/img_circle_bg").activeSelf);
            Engine.Run(15.1f);
            Assert.False(Panel(world, "Panel1/img_circle_bg").activeSelf);
            waiting.SendMessage("OnTriggerEnter", DungeonTests.Body(world));
            Assert.Equal(before + 6, GameObject.FindGameObjectsWithTag("gold").Length);
            Panel(world, "adpanel/boximage/back").GetComponent<Button>().onClick.Invoke();
            Engine.Frame();
            Assert.Equal(new[] { other }, GameObject.FindGameObjectsWithTag("box"));

            // The boxshop stall, when touched, opens its panel and hides the health and movement
            // UI.
            GameObject stall = new GameObject("boxshop");
            boxshop shop = Engine.Fill(stall.AddComponent<boxshop>());
            World.Hide(shop.panel);
            stall.SendMessage("OnTriggerEnter", DungeonTests.Body(world));
            Assert.True(shop.panel.gameObject.activeSelf);
            Assert.False(shop.heathUI.gameObject.activeSelf);
            Assert.False(shop.moveui.gameObject.activeSelf);
        }

        [Fact]
        public void TheLaserFiresWhileHeldAndDrainsThenRefillsItsGauge()
        {
            World world = DungeonTests.Enter();
            gunmanager guns = GameObject.Find("gameRoot/gunmanager").GetComponent<gunmanager>();
            guns.guntype = guntype.lasergun_g;
            guns.item(guntype.lasergun_g);
            GameObject button = new GameObject("shootbutton");
            buttonEvent fire = Engine.Fill(button.AddComponent<buttonEvent>());
            fire.j_slider.maxValue = 10;
            fire.j_slider.value = 3;
            Engine.Frame();
            GameObject beam = world.player.transform.Find("gunpoint_j/Eff-Bullet-J-01(Clone)").gameObject;

            // While fire is held, the beam is off at 0.1 seconds and on by 0.3, with OneShot and
            // the isa animator flag set. From 3 of 10 the gauge reads 2 a second later and 0 two
            // seconds after that, when the beam turns off.
            fire.OnPointerDown(new PointerEventData());
            Engine.Run(0.1f);
            Assert.False(beam.activeSelf);
            Engine.Run(0.2f);
            Assert.True(beam.activeSelf);
            Assert.True(beam.GetComponent<CompleteProject.shoot>().OneShot);
            Assert.True(world.player.GetComponent<Animator>().GetBool("isa"));
            Engine.Run(1f);
            Assert.Equal(2f, fire.j_slider.value);
            Engine.Run(2f);
            Assert.Equal(0f, fire.j_slider.value);
            Assert.False(beam.activeSelf);

            // Releasing clears OneShot. The empty gauge stays at 0 for 9.5 seconds and reads full,
            // 10, one second later.
            fire.OnPointerUp(new PointerEventData());
            Assert.False(beam.GetComponent<CompleteProject.shoot>().OneShot);
            Engine.Run(9.5f);
            Assert.Equal(0f, fire.j_slider.value);
            Engine.Run(1f);
            Assert.Equal(10f, fire.j_slider.value);

            // With lasergun_c, an empty gauge and fire held, the beam stays off across 50 frames.
            guns.guntype = guntype.lasergun_c;
            fire.j_slider.value = 0;
            fire.OnPointerDown(new PointerEventData());
            for (int frame = 0; frame < 50; frame++)
            {
                Engine.Frame();
                Assert.False(beam.activeSelf);
            }

            // Fire is still held from above, yet with buGun_w equipped the gauge stays at 1 for
            // two seconds.
            guns.guntype = guntype.buGun_w;
            guns.item(guntype.buGun_w);
            fire.j_slider.value = 1;
            Engine.Run(2f);
            Assert.Equal(1f, fire.j_slider.value);
        }

        [Fact]
        public void SkillsFirePooledBulletsThatHideOnAHitOrAfterFiveSeconds()
        {
            World world = DungeonTests.Enter();
            // The caster stays inactive until its fields are filled, so skills1 is activated with
            // them in place. The hidden tip Text sits under the child named name.
            GameObject caster = new GameObject("skills");
            caster.SetActive(false);
            GameObject name = new GameObject("name");
            name.transform.SetParent(caster.transform);
            World.Hide(World.Make("tip", name.transform).AddComponent<Text>());
            skills1 skills = Engine.Fill(caster.AddComponent<skills1>());
            skills.attackcount = 15;
            skills.speed = 10;
            skills.point2.position = new Vector3(1, 0, 0);
            caster.SetActive(true);
            Engine.Frame();

            // One CreatEvent fires three active boom bullets carrying attack 15, one from point2
            // at x 1, each moving at 10 along z. Creatshouboom fires one with attack 20.
            skills.CreatEvent();
            GameObject[] shots = GameObject.FindGameObjectsWithTag("boom").Where(b => b.activeSelf).ToArray();
            Assert.Equal(3, shots.Length);
            Assert.All(shots, b => Assert.Equal(15, b.GetComponent<boom>().attack));
            Assert.Contains(shots, b => b.transform.position.x == 1f);
            Assert.All(shots, b => Assert.Equal(10f, b.GetComponent<Rigidbody>().velocity.z));
            skills.Creatshouboom();
            Assert.Contains(GameObject.FindGameObjectsWithTag("boom"), b => b.activeSelf && b.GetComponent<boom>().attack == 20);

            // A wall hit hides the bullet and leaves an effect(Clone). After 5.1 seconds every
            // bullet is hidden and the effect is gone.
            GameObject wall = new GameObject("wall");
            wall.tag = "wall";
            shots[0].SendMessage("OnTriggerEnter", wall.AddComponent<BoxCollider>());
            Assert.False(shots[0].activeSelf);
            Assert.NotNull(GameObject.Find("effect(Clone)"));
            Engine.Run(5.1f);
            Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("boom"), b => b.activeSelf);
            Assert.Null(GameObject.Find("effect(Clone)"));

            // The next shot reuses a pooled bullet. It is hit after 3 seconds and fired again, and
            // is still active 2.5 seconds later, so the five-second limit starts over on each
            // shot.
            skills.Creatshouboom();
            GameObject reused = Assert.Single(GameObject.FindGameObjectsWithTag("boom"));
            Engine.Run(3f);
            reused.SendMessage("OnTriggerEnter", wall.GetComponent<Collider>());
            skills.Creatshouboom();
            Engine.Run(2.5f);
            Assert.True(reused.activeSelf);
            // Seven more volleys leave 20 boom-tagged objects.
            for (int volley = 0; volley < 7; volley++)
            {
                skills.CreatEvent();
            }
            Assert.Equal(20, GameObject.FindGameObjectsWithTag("boom").Length);

            // Touching the caster shows its tip, and leaving hides it.
            caster.SendMessage("OnTriggerEnter", DungeonTests.Body(world));
            Assert.True(skills.tip.gameObject.activeSelf);
            caster.SendMessage("OnTriggerExit", DungeonTests.Body(world));
            Assert.False(skills.tip.gameObject.activeSelf);

            // The bigboom template with distance 5 travels 2 units along z in 0.2 seconds, and no
            // clone is left after 0.6 seconds.
            GameObject blast = new GameObject("bigboom");
            blast.transform.SetParent(world.prefabs.transform);
            blast.AddComponent<bigboom>().distance = 5;
            skill2 launcher = new GameObject("skill2").AddComponent<skill2>();
            launcher.bigBOOM = blast;
            launcher.creatBoom();
            GameObject flying = GameObject.Find("bigboom(Clone)");
            Engine.Run(0.2f);
            Assert.Equal(2f, flying.transform.position.z, 3);
            Engine.Run(0.4f);
            Assert.Null(GameObject.Find("bigboom(Clone)"));
        }

        [Fact]
        public void InputMovesThePlayerAtItsSpeedAndASpeedBuffChangesIt()
        {
            World world = DungeonTests.Enter();
            Transform body = world.player.transform;
            Vector3 from = body.position;
            // Both axes held for a second move the player 6 units, the same as one axis without a
            // buff, and set ismove.
            Input.axes["Horizontal"] = 1;
            Input.axes["Vertical"] = 1;
            Engine.Run(1f);
            Assert.Equal(6f, Vector3.Distance(from, body.position), 3);
            Assert.True(world.player.GetComponent<Animator>().GetBool("ismove"));

            Input.axes["Vertical"] = 0;
            // MoveSpeed15 makes one second along x cover 9 units instead of 6.
            world.health.item(ItemType.MoveSpeed15);
            from = body.position;
            Engine.Run(1f);
            Assert.Equal(9f, body.position.x - from.x, 3);

            Input.axes["Horizontal"] = 0;
            Engine.Frame();
            Assert.False(world.player.GetComponent<Animator>().GetBool("ismove"));

            // After 60.1 seconds all three speed buffs have ended and speed is back at 6.
            world.health.item(ItemType.MoveSpeed30);
            world.health.item(ItemType.MoveSpeed60);
            Engine.Run(60.1f);
            Assert.Equal(6f, world.player.GetComponent<PlayerMovement>().speed, 3);
        }

        [Fact]
        public void TheSoundButtonPlaysOnlyWhileTheMusicIsOn()
        {
            World world = DungeonTests.Enter();
            AudioSource audio = world.player.GetComponent<AudioSource>();
            Button sound = world.health.playerSourceManagerButton;
            // The sound button toggles the player's AudioSource off and on while the background
            // SourceManager has isopen set. With it cleared, two presses leave the audio stopped.
            audio.Play();
            sound.onClick.Invoke();
            Assert.False(audio.isPlaying);
            sound.onClick.Invoke();
            Assert.True(audio.isPlaying);

            GameObject.Find("BackgroundMusic").GetComponent<SourceManager>().isopen = false;
            sound.onClick.Invoke();
            sound.onClick.Invoke();
            Assert.False(audio.isPlaying);
        }
    }
}
