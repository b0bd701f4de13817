using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared PlayerPrefs, the game's static state as at launch and an empty
/// scene "Main_level" with the prefabs registered.
/// </summary>
public abstract unsafe class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        AndroidJavaClass.Calls.Clear();
        AndroidJavaClass.AnswerNextPayPaid(false);
        Social.Reports.Clear();
        Restart();
        UnityEngine.Random.InitState(1);
    }

    /// <summary>
    /// A new launch over the same PlayerPrefs: empty scene, static state as at launch.
    /// </summary>
    protected static void Restart()
    {
        Host.NewScene("Main_level");
        ResetStatics();
        GameScene.RegisterPrefabs();
    }

    static void ResetStatics()
    {
        var types = Array.FindAll(typeof(PlayerSystem).Assembly.GetTypes(), t => !t.Name.StartsWith("<") && !t.IsGenericTypeDefinition);
        foreach (var t in types) RuntimeHelpers.RunClassConstructor(t.TypeHandle);
        foreach (var t in types)
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
        // Runs each static constructor's body again, so field initializers and subscriptions are as
        // at launch (reflection's Invoke won't run a type initializer twice).
        foreach (var t in types)
            if (t.TypeInitializer != null) ((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())();
    }

    /// <summary>
    /// The level scene of the example, switched on and run past its Start.
    /// </summary>
    protected static GameScene.Level StartLevel(float endY = 200, bool withRock = true)
    {
        var level = GameScene.BuildLevel(endY, withRock);
        level.Activate();
        Host.Run(0.2f);
        return level;
    }

    /// <summary>
    /// Buys each product as a player does, through the AD object in the scene: the SDK stand-in
    /// answers paid.
    /// </summary>
    protected static void Buy(params string[] ids)
    {
        foreach (var id in ids)
        {
            AndroidJavaClass.AnswerNextPayPaid();
            UnityEngine.Object.FindObjectOfType<AD>().Pay(id);
        }
    }

    protected static void Tap()
    {
        Host.MouseDown(0);
        Host.Step();
        Host.MouseUp(0);
        Host.Step();
    }
}
