using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Plays level 1 on the stand-in engine, doing the host's part: builds the scene, runs frames,
// presses the race button and delivers the rocks' collisions; then goes on to the next level.
PlayerPrefs.SetInt("levelNumber", 1);
var scene = FirstScene.Build();
SceneManager.sceneLoaded += (loaded, mode) => scene = FirstScene.Build();

PlayerLoop.Run(2f);
Console.WriteLine("> Objective: " + scene.objectiveText.text);

scene.inputManager.inputRace(1);
PlayerLoop.Run(2f);
Console.WriteLine($"> After holding race for 2 s: speed {scene.vehicle.speed:F1} units/s, dozer at {scene.player.transform.position}");
scene.inputManager.inputRace(0);

scene.roadSide.SendMessage("OnCollisionEnter", new Collision(scene.rock1));
scene.roadSide.SendMessage("OnCollisionEnter", new Collision(scene.rock2));
PlayerLoop.Frame();
Console.WriteLine("> Both rocks off the road: complete panel shown = " + scene.completePanel.activeSelf);

scene.controller.loadNextLevelScene();
Console.WriteLine($"> Next level: levelNumber {PlayerPrefs.GetInt("levelNumber")}, level 2 active = {scene.levels[1].activeSelf}, level 1 active = {scene.levels[0].activeSelf}");
