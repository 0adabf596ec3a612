/*
 * Drives the dungeon through a test World. Each case presses the walkthrough's start button and
 * puts the Player into the entrance trigger. It then sends Unity messages, deals damage, and steps
 * Engine.Frame or Engine.Run to check how rooms are built and given kinds, how doors and enemy
 * waves follow one another, how enemies shoot, die and return to the pool, and how the portal
 * starts the next small stage. Rooms are found by the "floor" tag and their EnemyManager's
 * sceneId, which are the keys of Globe.hx. Several cases loop or repeat because room kinds, wave
 * sizes and picks are rolled.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CompleteProject;
using UnityEngine;
using UnityEngine.AI;

namespace Tests
{
    using Xunit;

    public class DungeonTests
    {
        /// <summary>
        /// The walkthrough's start button, then the Player in the dungeon's start trigger.
        /// </summary>
        internal static World Enter()
        {
            // Builds a fresh World. Cases that must change a prefab before entering, such as the
            // shooter case, build the World themselves and call the overload.
            return Enter(new World());
        }

        static World Enter(World world)
        {
            world.walkthrough.fourbtn.onClick.Invoke();
            world.entrance.gameObject.SendMessage("OnTriggerStay", Body(world));
            Engine.Frame();
            return world;
        }

        internal static Collider Body(World world)
        {
            // Every trigger message here carries the Player's Collider, so the receiver reacts as
            // if the Player touched it.
            return world.player.GetComponent<Collider>();
        }

        static EnemyManager Room(int sceneId)
        {
            // Single throws when no floor, or more than one, has the id, so a room that is absent
            // or doubled fails the case at once.
            return GameObject.FindGameObjectsWithTag("floor").Select(g => g.GetComponent<EnemyManager>()).Single(r => r.sceneId == sceneId);
        }

        static GameObject Door(EnemyManager room)
        {
            // The child named "door"; the cases read it being active as the room being shut.
            return room.transform.Find("door").gameObject;
        }

        static List<EnemyHealth> Wave(EnemyManager room)
        {
            // Keeps only live enemies whose ID matches the room's sceneId, so the result can be
            // compared with sc.enemyCount. Dead enemies that still carry the tag are left out.
            return GameObject.FindGameObjectsWithTag("enemy").Select(g => g.GetComponent<EnemyHealth>()).Where(e => e.ID == room.sceneId && !e.isDead).ToList();
        }

        /// <summary>
        /// Kills the rest of the first room's wave, the player beside each enemy, and sends the
        /// next wave from a pool of the dead topped up to five: three or more of them come back.
        /// </summary>
        static List<EnemyHealth> NextWave(World world)
        {
            EnemyManager room = Room(1);
            foreach (EnemyHealth enemy in Wave(room))
            {
                // Each enemy is put in range of the Player before it is killed, so the
                // contact-damage case can check that a killed and reused enemy stops hurting.
                enemy.gameObject.SendMessage("OnTriggerEnter", Body(world));
                enemy.TakeDamage(100, enemy.transform.position);
            }
            // 2.1 seconds covers the sinking after a death. After it the dead are inactive and
            // back in allenemys, as the boom case shows.
            Engine.Run(2.1f);
            List<GameObject> dead = world.scenes.allenemys.Where(e => e.GetComponent<EnemyHealth>().isDead).ToList();
            // Dead enemies go to the front and the pool is cut to five, so most of the next wave
            // is drawn from them. With four dead, for example, the pool is those four plus one
            // enemy that never fought.
            world.scenes.allenemys = dead.Concat(world.scenes.allenemys.Except(dead)).Take(5).ToList();
            // InIts draws the first room's next wave from this trimmed pool.
            room.InIts();
            // Only the dead that InIts turned back on are returned; these are the reused ones the
            // callers check.
            return dead.Where(e => e.activeSelf).Select(e => e.GetComponent<EnemyHealth>()).ToList();
        }

        [Fact]
        public void EnteringShowsTheHudFillsThePoolAndBuildsTheFirstRoom()
        {
            World world = new World();
            world.walkthrough.fourbtn.onClick.Invoke();
            // main is hidden and the Player moved away first. The checks below then prove that
            // entering turns main back on and puts the Player on the first point.
            world.entrance.main.gameObject.SetActive(false);
            world.player.transform.position = new Vector3(5, 0, 5);
            world.entrance.gameObject.SendMessage("OnTriggerStay", Body(world));

            Assert.True(world.entrance.heathUi.gameObject.activeSelf);
            Assert.True(world.entrance.main.gameObject.activeSelf);
            Assert.False(world.entrance.first.gameObject.activeSelf);
            Assert.True(world.gameOver.isplaying);
            Assert.Equal(100, world.health.currentHealth);
            // No Frame follows the trigger here, so all 16 pooled enemies are still present and
            // inactive. After Enter's Frame, the pool is short by the first wave, as the
            // fight-room case checks.
            Assert.Equal(16, world.scenes.allenemys.Count);
            Assert.All(world.scenes.allenemys, e => Assert.False(e.activeSelf));
            Scene first = Assert.Single(Globe.hx.Values);
            EnemyManager room = Room(first.id);
            Assert.Equal(13, room.gameObject.layer);
            Assert.Same(first, room.sc);
            Assert.Equal(first.trans.position, room.transform.position);
            // The first room sits between 1 and 21.05 units from the start point. Its point is
            // taken off the free list, so later crossings cannot build on it.
            Assert.InRange(Vector3.Distance(first.trans.position, world.scenes.allPoints[0].position), 1f, 21.05f);
            Assert.DoesNotContain(first.trans, world.scenes.pointlist);
            Assert.Equal(world.scenes.allPoints[0].position, world.player.transform.position);
        }

        [Fact]
        public void ACrossingBuildsRoomsOnTheFreePointsNearItOnce()
        {
            World world = Enter();
            EnemyManager first = Room(1);
            int free = world.scenes.pointlist.Count;

            // A crossing is the Player entering the collisionplayer child of a room; here it is
            // room 1's.
            first.GetComponentInChildren<collisionplayer>().gameObject.SendMessage("OnTriggerEnter", Body(world));

            List<EnemyManager> built = Globe.hx.Keys.Where(id => id != 1).Select(Room).ToList();
            // Two or three rooms appear, each using one free point, so the free list shrinks by
            // exactly the built count. Each lies within 20 units of room 1.
            Assert.InRange(built.Count, 2, 3);
            Assert.Equal(free - built.Count, world.scenes.pointlist.Count);
            foreach (EnemyManager room in built)
            {
                Assert.InRange(Vector3.Distance(room.transform.position, first.transform.position), 1f, 20f);
                Assert.DoesNotContain(room.sc.trans, world.scenes.pointlist);
                // Built rooms carry one of the kind layers. Exactly one is on layer 20, and the
                // crossing leaves the scenes' timer at 2.
                Assert.Contains(room.gameObject.layer, new[] { 13, 17, 18, 19, 20 });
            }
            Assert.Single(built, room => room.gameObject.layer == 20);
            Assert.Equal(2f, world.scenes.timer);

            // A crossing from a room the first crossing built must add no room, and afterwards no
            // free point is left.
            EnemyManager next = built[1];
            next.GetComponentInChildren<collisionplayer>().gameObject.SendMessage("OnTriggerEnter", Body(world));
            Assert.Equal(1 + built.Count, Globe.hx.Count);
            Assert.Empty(world.scenes.pointlist);
        }

        [Fact]
        public void CrossingsAllOverTheGridGiveEveryRoomItsKindEvenWithFewFreePoints()
        {
            // Room kinds are rolled, so the grid is built over a few times.
            for (int run = 0; run < 5; run++)
            {
                World world = Enter();
                foreach (Transform point in world.scenes.allPoints)
                {
                    // Calling CreatScence at every point fills the grid, so the rolled kinds get
                    // as many chances as the grid allows.
                    world.scenes.CreatScence(point.position);
                }
                List<int> kinds = Globe.hx.Keys.Select(id => Room(id).gameObject.layer).ToList();
                // No room may keep layer 14. Each of layers 17, 18 and 19 appears exactly when its
                // flag (box, isshopScence, isshengtan) has gone false: if box is still true, no
                // layer-17 room was made.
                Assert.DoesNotContain(14, kinds);
                Assert.Equal(!world.scenes.box, kinds.Contains(17));
                Assert.Equal(!world.scenes.isshopScence, kinds.Contains(18));
                Assert.Equal(!world.scenes.isshengtan, kinds.Contains(19));
            }
        }

        [Fact]
        public void AFightRoomClosesOnEntryAndOpensWithAChestOnceItsWavesAreDown()
        {
            World world = Enter();
            EnemyManager room = Room(1);
            List<EnemyHealth> wave = Wave(room);
            // The first wave holds 4 or 5 enemies, all alive in the room and all taken from the 16
            // pooled ones.
            Assert.InRange(room.sc.enemyCount, 4, 5);
            Assert.Equal(room.sc.enemyCount, wave.Count);
            Assert.Equal(16 - wave.Count, world.scenes.allenemys.Count);

            room.gameObject.SendMessage("OnTriggerEnter", Body(world));
            Assert.True(Door(room).activeSelf);

            // Each pass kills every live enemy, waiting 2.1 seconds between kills while the door
            // must stay shut, then steps a Frame so the next wave can come. The 5000-frame bound
            // fails the case rather than spinning forever if the door never opens.
            for (int frame = 0; Door(room).activeSelf; frame++)
            {
                Assert.True(frame < 5000);
                if (room.sc.enemyCount > 0)
                {
                    Assert.InRange(room.sc.enemyCount, 4, 5);
                    foreach (EnemyHealth enemy in Wave(room))
                    {
                        Assert.True(Door(room).activeSelf);
                        enemy.TakeDamage(100, enemy.transform.position);
                        Engine.Run(2.1f);
                    }
                }
                Engine.Frame();
            }
            // Only the fifth wave comes with the door opening, and without a chest.
            Assert.Equal(room.sc.enemyCount > 0 ? 0 : 1, GameObject.FindGameObjectsWithTag("box").Length);
        }

        [Fact]
        public void AWaveTakesOnlyWhatThePoolHolds()
        {
            World world = Enter();
            EnemyManager room = Room(1);
            // Only the first two pooled enemies are kept.
            world.scenes.allenemys.RemoveRange(2, world.scenes.allenemys.Count - 2);
            // enemyCount is expected to be set to what was drawn, not added to the wave drawn on
            // entry. Two are left, so two come and the pool empties; a second draw from the empty
            // pool gives 0.
            room.InIts();
            Assert.Equal(2, room.sc.enemyCount);
            Assert.Empty(world.scenes.allenemys);
            room.InIts();
            Assert.Equal(0, room.sc.enemyCount);
        }

        [Fact]
        public void AfterTheFourthWaveTheFifthComesWithTheDoorOpening()
        {
            World world = Enter();
            EnemyManager room = Room(1);
            room.gameObject.SendMessage("OnTriggerEnter", Body(world));
            // The state after the fourth wave: its flag set and its enemies down.
            room.isone = false;
            // isfive is private, so reflection sets it. If the field is renamed, GetField returns
            // null and SetValue throws, failing the case.
            typeof(EnemyManager).GetField("isfive", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(room, true);
            room.sc.enemyCount = 0;

            // With no enemies left, stepping frames must open the door and bring a fifth wave of 4
            // or 5.
            for (int frame = 0; Door(room).activeSelf; frame++)
            {
                Assert.True(frame < 5000);
                Engine.Frame();
            }
            Assert.InRange(room.sc.enemyCount, 4, 5);
        }

        [Fact]
        public void ABossRoomHoldsOneBossAndSpawnsItsDoorAfterTheKill()
        {
            World world = Enter();
            // With screening at 5, a crossing builds a layer-12 room, the boss room found below,
            // as the every-fifth-stage case checks.
            world.gameOver.screening = 5;
            world.scenes.CreatScence(Room(1).transform.position);
            Engine.Frame();
            EnemyManager room = Globe.hx.Keys.Select(Room).Single(r => r.gameObject.layer == 12);
            // The boss sits under the room's enemyPoint, is the room's only enemy, and carries the
            // "boss" tag.
            EnemyHealth boss = room.enemyPoint.GetComponentInChildren<EnemyHealth>();
            Assert.Equal(1, room.sc.enemyCount);
            Assert.Equal("boss", boss.tag);

            room.gameObject.SendMessage("OnTriggerEnter", Body(world));
            Assert.True(Door(room).activeSelf);
            // One 100-point hit kills it. A Frame later a chuansongdoor is under the room, and
            // after 2.1 seconds the boss is gone from enemyPoint and the door is open.
            boss.TakeDamage(100, boss.transform.position);
            Engine.Frame();
            Assert.NotNull(room.GetComponentInChildren<chuansongdoor>());
            Engine.Run(2.1f);
            Assert.Equal(0, room.enemyPoint.childCount);
            Assert.False(Door(room).activeSelf);
        }

        [Fact]
        public void RoomsWithoutAFightStartOpen()
        {
            World world = Enter();
            // world.room's door is switched on before the crossing; the rooms the crossing builds
            // are still expected to have theirs off.
            Door(world.room.GetComponent<EnemyManager>()).SetActive(true);
            Room(1).GetComponentInChildren<collisionplayer>().gameObject.SendMessage("OnTriggerEnter", Body(world));
            Engine.Frame();
            // Every built room not on layer 13 is treated as having no fight. Its door stays off
            // even when the Player enters, and its enemyCount is 0.
            List<EnemyManager> open = Globe.hx.Keys.Select(Room).Where(room => room.gameObject.layer != 13).ToList();
            Assert.NotEmpty(open);
            foreach (EnemyManager room in open)
            {
                Assert.False(Door(room).activeSelf);
                room.gameObject.SendMessage("OnTriggerEnter", Body(world));
                Assert.False(Door(room).activeSelf);
                Assert.Equal(0, room.sc.enemyCount);
            }
        }

        [Fact]
        public void BoomHitsKillAnEnemyOnceDropItsLootAndReturnItToThePool()
        {
            World world = Enter();
            EnemyManager room = Room(1);
            EnemyHealth enemy = Wave(room)[0];
            int count = room.sc.enemyCount;
            // Clones the player's bullet and gives it attack 60. Both sides get the trigger: the
            // enemy with the bullet's Collider and the bullet with the enemy's. One hit takes the
            // enemy from 100 to 40, sets bloom.value to 40, turns the bullet off and leaves
            // enemyCount alone.
            GameObject shot = GameObject.Instantiate(world.bullet);
            shot.GetComponent<boom>().attack = 60;

            enemy.gameObject.SendMessage("OnTriggerEnter", shot.GetComponent<Collider>());
            shot.SendMessage("OnTriggerEnter", enemy.GetComponent<Collider>());
            Assert.Equal(40, enemy.currentHealth);
            Assert.Equal(40f, enemy.bloom.value);
            Assert.False(shot.activeSelf);
            Assert.Equal(count, room.sc.enemyCount);

            // Two more hits follow. The first takes 40 below zero and kills; the second lands on a
            // dead enemy. So enemyCount must fall by one only, and a single gold or buff drop
            // appears.
            enemy.gameObject.SendMessage("OnTriggerEnter", shot.GetComponent<Collider>());
            enemy.gameObject.SendMessage("OnTriggerEnter", shot.GetComponent<Collider>());
            Assert.True(enemy.isDead);
            Assert.Equal(count - 1, room.sc.enemyCount);
            Assert.Single(GameObject.FindGameObjectsWithTag("gold").Concat(GameObject.FindGameObjectsWithTag("buff")));
            // A dead enemy loses its NavMeshAgent, turns kinematic and sinks 2.5 units in the
            // first second. By 2.1 seconds it is inactive, back in allenemys and no longer
            // kinematic.
            Assert.False(enemy.GetComponent<NavMeshAgent>().enabled);
            Assert.True(enemy.GetComponent<Rigidbody>().isKinematic);

            float height = enemy.transform.position.y;
            Engine.Run(1f);
            Assert.Equal(height - 2.5f, enemy.transform.position.y, 3);
            Engine.Run(1.1f);
            Assert.False(enemy.gameObject.activeSelf);
            Assert.Contains(enemy.gameObject, world.scenes.allenemys);
            Assert.False(enemy.GetComponent<Rigidbody>().isKinematic);

            // Enemies reused by the next wave must not keep sinking: their heights stay the same
            // over a second.
            List<EnemyHealth> back = NextWave(world);
            Assert.NotEmpty(back);
            float[] heights = back.Select(e => e.transform.position.y).ToArray();
            Engine.Run(1f);
            Assert.Equal(heights, back.Select(e => e.transform.position.y));
        }

        [Fact]
        public void AnEnemyInRangeHitsThePlayerEverySecond()
        {
            World world = Enter();
            EnemyHealth enemy = Wave(Room(1))[0];
            // In range, the enemy hits for 5 each second. 1.5 seconds gives one hit (100 to 95)
            // and 2.5 seconds gives two (90). Leaving range stops the hits, and so does killing
            // and reusing the enemy through NextWave.
            enemy.gameObject.SendMessage("OnTriggerEnter", Body(world));
            Engine.Run(1.5f);
            Assert.Equal(95, world.health.currentHealth);
            Engine.Run(1f);
            Assert.Equal(90, world.health.currentHealth);

            enemy.gameObject.SendMessage("OnTriggerExit", Body(world));
            Engine.Run(2f);
            Assert.Equal(90, world.health.currentHealth);

            Assert.NotEmpty(NextWave(world));
            Engine.Run(2f);
            Assert.Equal(90, world.health.currentHealth);
        }

        [Fact]
        public void ShootersFireSingleSpreadAndBurstBulletsThatFlyAndHurtThePlayer()
        {
            World world = new World();
            enemyshoot kind = world.enemy.GetComponent<enemyshoot>();
            // The enemy prefab is made a shooter, with speed 4 and shoottime 5, before entering,
            // so every pooled enemy shoots.
            kind.enabled = kind.isshoot = true;
            kind.speed = 4;
            kind.shoottime = 5;
            Enter(world);
            // Right after entry there is one enemy bullet per enemy in the first wave.
            Assert.Equal(Room(1).sc.enemyCount, GameObject.FindGameObjectsWithTag("enemyboom").Length);
            for (int mode = 0; mode < 3; mode++)
            {
                GameObject enemy = GameObject.Instantiate(world.enemy);
                Transform point = enemy.transform.Find("shootpoint");
                // Each fresh shooter gets "left" and "right" children under its shootpoint. Mode 0
                // is single, 1 sets issandan and 2 sets islianfagun. Within 0.3 seconds of
                // shootPS, the first fires one bullet and the other two fire three each.
                new GameObject("left").transform.SetParent(point);
                new GameObject("right").transform.SetParent(point);
                enemyshoot gun = enemy.GetComponent<enemyshoot>();
                gun.issandan = mode == 1;
                gun.islianfagun = mode == 2;
                int before = GameObject.FindGameObjectsWithTag("enemyboom").Length;
                Engine.Frame();
                gun.shootPS();
                Engine.Run(0.3f);
                GameObject[] shots = GameObject.FindGameObjectsWithTag("enemyboom");
                Assert.Equal(mode == 0 ? 1 : 3, shots.Length - before);
            }

            GameObject bullet = GameObject.FindGameObjectsWithTag("enemyboom")[0];
            Vector3 from = bullet.transform.position;
            Engine.Run(1f);
            // At speed 4 a bullet covers 4 units in one second, and a hit on the Player costs 10
            // health.
            Assert.Equal(4f, Vector3.Distance(from, bullet.transform.position), 3);
            world.player.SendMessage("OnTriggerEnter", bullet.GetComponent<Collider>());
            Assert.Equal(90, world.health.currentHealth);
        }

        [Fact]
        public void ThePortalLeadsToTheNextSmallStage()
        {
            World world = Enter();
            EnemyManager old = Room(1);
            List<EnemyHealth> alive = Wave(old);
            // Creates one object for each tag that a stage change is expected to clear.
            foreach (string tag in new[] { "zoulang", "box", "buff", "gold", "weapon" })
            {
                new GameObject(tag).tag = tag;
            }
            // The Player is moved off, so being put back on the first point proves the move.
            world.player.transform.position = new Vector3(30, 0, 30);
            GameObject portal = GameObject.Instantiate(world.bossDoor);
            Engine.Frame();

            // The portal's stay trigger sets isover, and the next Frame clears it and rebuilds the
            // stage. Tagged leftovers and the old floor are gone, and the old room's live enemies
            // are back in a full pool of 16. A single layer-13 room 1 remains, screening and
            // smallSceneLevel are 2, and the timer is 0.
            portal.SendMessage("OnTriggerStay", Body(world));
            Assert.True(world.gameOver.isover);
            Engine.Frame();

            Assert.False(world.gameOver.isover);
            Assert.Equal(world.scenes.allPoints[0].position, world.player.transform.position);
            foreach (string tag in new[] { "zoulang", "box", "buff", "gold", "weapon" })
            {
                Assert.Empty(GameObject.FindGameObjectsWithTag(tag));
            }
            Assert.DoesNotContain(old.gameObject, GameObject.FindGameObjectsWithTag("floor"));
            Assert.All(alive, e => Assert.Contains(e.gameObject, world.scenes.allenemys));
            Assert.Equal(16, world.scenes.allenemys.Count);
            Assert.Equal(13, Room(1).gameObject.layer);
            Assert.Single(Globe.hx);
            Assert.Equal(2, world.gameOver.screening);
            Assert.Equal(2, DataManager.player.smallSceneLevel);
            Assert.Equal(0f, world.scenes.timer);
        }

        [Fact]
        public void WeightedPicksSkipZeroWeightsAndAlwaysTakeALoneWeight()
        {
            // Picks are random, so each is repeated 200 times. Zero weights are never picked and a
            // lone positive weight is always picked. Weights are strings for sceneceManager and
            // EnemyManager, and ints for EnemyHealth and boxManager.
            for (int i = 0; i < 200; i++)
            {
                Assert.Equal(1, sceneceManager.hitRate(new[] { "0", "1", "0" }));
                Assert.Equal(0, sceneceManager.hitRate(new[] { "2", "0" }));
                Assert.Equal(2, EnemyManager.hitRate(new[] { "0", "0", "0.5" }));
                Assert.Equal(1, EnemyHealth.hitRate(new[] { 0, 100, 0 }));
                Assert.Equal(0, boxManager.hitRate(new[] { 300, 0, 0 }));
                Assert.NotEqual(1, boxManager.hitRate(new[] { 1, 0, 1 }));
            }
        }

        [Fact]
        public void CrateShopAndAltarRoomsComeOnceEachThenOnlyFights()
        {
            World world = new World();
            List<int> kinds = new List<int>();
            for (int i = 0; i < 60; i++)
            {
                // Each fresh object starts on layer 14, and scence is expected to give it a kind.
                // Over 60 rooms, kinds 17, 18 and 19 appear at most once each and the rest are 13.
                GameObject go = new GameObject("room");
                go.layer = 14;
                world.scenes.scence(go);
                kinds.Add(go.layer);
            }
            Assert.All(kinds, kind => Assert.Contains(kind, new[] { 13, 17, 18, 19 }));
            foreach (int once in new[] { 17, 18, 19 })
            {
                Assert.True(kinds.Count(kind => kind == once) <= 1);
            }
            // With all three flags false no special kind is left, so the next room must be 13.
            world.scenes.box = world.scenes.isshopScence = world.scenes.isshengtan = false;
            GameObject last = new GameObject("room");
            last.layer = 14;
            world.scenes.scence(last);
            Assert.Equal(13, last.layer);
        }

        [Fact]
        public void OnEveryFifthSmallStageACrossingMakesABossRoom()
        {
            World world = Enter();
            // On small stage 5, a crossing makes exactly one boss room (layer 12) and no layer-20
            // room. It resets screening to 0 and leaves mainScreening and bigSceneLevel at 2.
            world.gameOver.screening = 5;
            world.scenes.CreatScence(Room(1).transform.position);
            int[] layers = Globe.hx.Keys.Where(id => id != 1).Select(id => Room(id).gameObject.layer).ToArray();
            Assert.Equal(1, layers.Count(layer => layer == 12));
            Assert.Equal(0, layers.Count(layer => layer == 20));
            Assert.Equal(0, world.gameOver.screening);
            Assert.Equal(2, world.gameOver.mainScreening);
            Assert.Equal(2, DataManager.player.bigSceneLevel);
        }

        [Fact]
        public void ARoomsCreatTestParksPooledEnemiesThere()
        {
            World world = Enter();
            EnemyManager room = Room(1);
            // Puts a creatTest under room 1. The first Frame starts it; once iscerat is set, the
            // next Frame should leave some pooled enemy inactive at the room's position.
            GameObject spawner = new GameObject("creatTest");
            spawner.transform.SetParent(room.transform);
            creatTest test = spawner.AddComponent<creatTest>();
            Engine.Frame();
            test.iscerat = true;
            Engine.Frame();
            Assert.Contains(world.scenes.allenemys, e => Vector3.Distance(e.transform.position, room.transform.position) < 0.01f && !e.activeSelf);
        }
    }
}
