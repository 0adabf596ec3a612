using System;
using CompleteProject;
using UnityEngine;

// The start: builds the scene, then plays one short run through the game's own scripts, printing
// what happened. The engine stand-in runs the frames; the host delivers the trigger messages.
World world = new World();
Collider body = world.player.GetComponent<Collider>();

DataManager.player.gold = 9;
world.gameOver.newstart.onClick.Invoke();
Console.WriteLine("New run: stage " + DataManager.player.bigSceneLevel + "-" + DataManager.player.smallSceneLevel
    + ", 9 gold left from the last run became " + DataManager.player.diamond + " diamonds");

world.walkthrough.fourbtn.onClick.Invoke();
world.entrance.gameObject.SendMessage("OnTriggerStay", body);
Console.WriteLine("Entered the dungeon: HUD shown " + world.entrance.heathUi.gameObject.activeSelf
    + ", " + world.scenes.allenemys.Count + " enemies in the pool");
Engine.Frame();

EnemyManager room = GameObject.FindGameObjectWithTag("floor").GetComponent<EnemyManager>();
GameObject door = room.transform.Find("door").gameObject;
Console.WriteLine("First room built at " + room.transform.position + " on layer " + room.gameObject.layer
    + " with a wave of " + room.sc.enemyCount + " enemies");

room.gameObject.SendMessage("OnTriggerEnter", body);
Console.WriteLine("The player walks in: door closed " + door.activeSelf);

int kills = 0;
while (door.activeSelf)
{
    foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("enemy"))
    {
        EnemyHealth life = enemy.GetComponent<EnemyHealth>();
        if (life.ID == room.sceneId && !life.isDead)
        {
            GameObject shot = GameObject.Instantiate(world.bullet);
            shot.GetComponent<boom>().attack = 50;
            while (!life.isDead)
            {
                enemy.SendMessage("OnTriggerEnter", shot.GetComponent<Collider>());
                shot.SendMessage("OnTriggerEnter", enemy.GetComponent<Collider>());
            }
            kills++;
            Console.WriteLine("Shot down enemy " + kills + ": " + room.sc.enemyCount + " left in the wave");
            break;
        }
    }
    Engine.Run(2.5f);
}
Console.WriteLine("Room cleared after " + kills + " kills: door open " + !door.activeSelf
    + ", chests dropped " + GameObject.FindGameObjectsWithTag("box").Length);
