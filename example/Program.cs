// The game's start: the host loads the main menu as Unity would, presses New Game and Start as the
// buttons' onClick would, runs frames in the generated level with d held, and prints what the game did.
using System;
using System.IO;
using UnityEngine;

Scenes.Register();
Host.Load(Scenes.Menu);
Host.Frame();
var menu = GameObject.Find("Menu").GetComponent<MainMenu>();
menu.NewGameStart();
menu.StartButton();
Host.Frame(2);
Console.WriteLine("Scene: " + Host.scene);

var map = GameObject.Find("MapGenerator").GetComponent<MapGenerator>();
foreach (GameObject room in map.roomSpawned)
{
    if (room != null) Console.WriteLine(room.name + " at " + room.transform.position);
}
Console.WriteLine("Exit at " + GameObject.Find("Exit(Clone)").transform.position);
Console.WriteLine("Chest at " + GameObject.Find("Chest(Clone)").transform.position);

GameObject player = GameObject.Find("Player");
Console.WriteLine("Player at " + player.transform.position);
Host.Hold("d");
Host.Seconds(1);
Console.WriteLine("Player after one second with d held: " + player.transform.position);
Console.WriteLine("Coins " + GameObject.Find("CoinText").GetComponent<UnityEngine.UI.Text>().text
    + ", arrows " + GameObject.Find("ArrowText").GetComponent<UnityEngine.UI.Text>().text
    + ", keys " + GameObject.Find("KeyText").GetComponent<UnityEngine.UI.Text>().text);
string save = Application.persistentDataPath + "/PlayerData.json";
Console.WriteLine("Save file " + save + ":");
Console.WriteLine(File.ReadAllText(save));
