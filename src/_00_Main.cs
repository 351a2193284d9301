using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: hands the player the builder of each scene and opens 01-Logo.
/// </summary>
public class _00_Main
{
    #region Scenes

    public static Dictionary<string, Action> scenes = new Dictionary<string, Action>
    {
        { "01-Logo", _30_SceneBuilder.BuildLogoScene },
        { "02-MainMenu", _30_SceneBuilder.BuildMainMenuScene },
        { "04-PreLoad", _30_SceneBuilder.BuildPreLoadScene },
        { "03-PlaySceneNew", _31_PlaySceneBuilder.BuildPlayScene }
    };

    #endregion

    public static void Main(string[] args)
    {
        Player.Run(args, scenes, "01-Logo");
    }
}
