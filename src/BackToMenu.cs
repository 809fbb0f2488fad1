/*
 * Saves the game and returns to the menu scene. BackToMenuEvent writes the agent position and turn
 * time into Game, saves, clears the static game and panel state, and starts an asynchronous load
 * of the "Menu" level with activation held back. Update then lets that scene activate once the
 * load has begun.
 */
using UnityEngine;
using System.Collections;

public class BackToMenu : MonoBehaviour {

    private string levelName = "Menu";
    private AsyncOperation async = null;
    public NavMeshAgent agent;
    private bool menuLoad = false;

    public void BackToMenuEvent(){
        // These values are copied into Game before SaveGame and cleared after it, so the save
        // holds them while the next scene starts from zero.
        Game.PositionX = agent.nextPosition.x;
        Game.PositionY = agent.nextPosition.y;
        Game.PositionZ = agent.nextPosition.z;
        Game.CurrentTime = Game.CurrentTurn.Time;
        Game.SaveGame();
        Game.CurrentTurn = null;
        Game.PositionX = 0;
        Game.PositionY = 0;
        Game.PositionZ = 0;
        Game.CurrentTime = 0;
        Game.Players = null;
        PanelOpenStatic.closing = false;
        PanelOpenStatic.entity = null;
        PanelOpenStatic.moving = false;
        PanelOpenStatic.PanelOpen = false;
        PanelOpenStatic.personImage = null;
        StartLoading();
    }

    void Update()
    {
        if (async != null && !menuLoad)
        {
            ActivateScene();
        }
    }

    public void StartLoading()
    {
        // The coroutine is started by name, so this string must match the method name.
        StartCoroutine("load");
    }

    IEnumerator load()
    {
        async = Application.LoadLevelAsync(levelName);
        // Activation waits until ActivateScene sets the flag; menuLoad makes Update do that only
        // once.
        async.allowSceneActivation = false;
        yield return async;
    }

    public void ActivateScene()
    {
        async.allowSceneActivation = true;
        menuLoad = true;
    }
}
