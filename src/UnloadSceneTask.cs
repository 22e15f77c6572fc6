/*
 * A task named UnloadScene that, when run, unloads whichever scene SceneLoaderManager currently
 * records as its current scene.
 */
using UnityEngine;

public class UnloadSceneTask : Task {

    public UnloadSceneTask( uint percent ,TaskName preTaskName = TaskName.Null )
    {
        InitTask( TaskName.UnloadScene,percent,preTaskName );
    }

    public override void ExecuteTaskContents()
    {
        MonoBehaviorSingleton<SceneLoaderManager>.Instance.UnloadScene( MonoBehaviorSingleton<SceneLoaderManager>.Instance.currentSceneName );
    }

}
