using System;
using UnityEngine;

// Does Unity's part and no more: the scene makes the GameManger, Unity calls its Awake and Start, and
// PlayerPrefs are saved on quit.
GameManger gameManger = new GameManger();
gameManger.Awake();
gameManger.Start();
Console.WriteLine("Game count: " + PlayerDataManager.GetGameTimes());
Console.WriteLine("Coins: " + PlayerDataManager.GetCurrentCoinsOne() + " and " + PlayerDataManager.GetCurrentCoinsTwo());
Console.WriteLine("Drinks: " + PlayerDataManager.GetCurrentDrink());
Console.WriteLine("Batteries: " + PlayerDataManager.GetCurrentBattery());
Console.WriteLine("Energy: " + PlayerDataManager.GetPlayerEnergy() + " of " + PlayerDataManager.DEFAULT_ENERGY);
Console.WriteLine("Level: " + PlayerDataManager.GetPlayerLevel());
Console.WriteLine("Current region: " + PlayerDataManager.GetCurrentRegionName());
Console.WriteLine("Seven-day reward: " + PlayerDataManager.GetSevenDayReward());
PlayerPrefs.Save();
