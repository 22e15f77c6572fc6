/*
 * Coordinates one round of loading tasks and their progress. A round runs ResetTaskManager, then
 * AddTask or AdditionalTask for each task, then StartTasks, which arms a timeout and runs every
 * task whose prerequisites are done. Tasks report back through TaskCompleted, which marks them,
 * reports progress and passes the finished name to waiting tasks. Once all are complete,
 * AllTaskOver fires the completion handler once. taskRoundId stamps tasks so completions from an
 * earlier round are ignored, and leftTaskPercent holds the percent budget that drives the progress
 * fraction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TaskManager : MonoBehaviorSingleton<TaskManager>
{
    public delegate void TasksComplated();
    public TasksComplated tasksComplatedHandler;

    public delegate void LoadProgress(float progress);
    public LoadProgress loadProgressHandler;
    public Action<float> loadProgressMaxValueChangeHandler;

    /// <summary>
    /// Sum of the percents of added tasks, kept at 100 or below by AddTask and lowered by
    /// StartProgress; the reported progress is (100 - leftTaskPercent) / 100.
    /// </summary>
    [SerializeField]
    uint leftTaskPercent = 0;

	public bool initialized = false;

	private bool isAllTasksCompleted = false;

    public bool isExecuting = false;

    private uint taskRoundId = 0;

    public List<Task> tasks = new List<Task>();


	void Start ()
    {
		// Polled by TexasHoldem during startup before login begins.
		initialized = true;
	}

    public bool ResetTaskManager()
    {
        // A round in progress can't be reset; callers get false and the old tasks stay.
        if( isExecuting )
        {
            Debug.LogWarning("is executing,canot reset!");
            return false;
        }

        tasks.Clear();

        isExecuting = true;

        leftTaskPercent = 0;

        isAllTasksCompleted = false;
        
        // Tasks added from now on carry the new id, so TaskCompleted rejects completions from
        // tasks of earlier rounds.
        taskRoundId++;
        
        return true;
    }

    public bool IsCompeleted()
    {
        bool bAllTasksCompleted = true;

        foreach( Task task in tasks )
        {
            if( !task.isCompleted )
            {
                bAllTasksCompleted = false;
                break;
            }
        }

        return bAllTasksCompleted;
    }

    public void StartTasks()
    {
        Timeout.AddTimeoutTo(this.gameObject,TimeoutCallback,60);

        foreach( Task task in tasks )
        {
            if( null != task && !task.IsNeedPreTask() && !task.isCompleted && !task.isExecuting && !task.isForceCancel )
            {
                task.ExecuteTask();
            }
        }

        // With no tasks, or only completed ones, the round ends here at once.
        if( IsCompeleted() && !isAllTasksCompleted )
        {
            AllTaskOver();
        }
    }
   
    //检测是否有这个任务
    private bool IsTaskNameInTasks( TaskName taskName )
    {
        bool bInTask = false;
        Task task = GetTask( taskName );
        // Only an incomplete task counts, so a completed task's name can be added again, while
        // GetTask still returns the first match by name.
        if( task != null && !task.isCompleted )
        {
            bInTask = true;
        }

        return bInTask;
    }

    public Task GetTask( TaskName taskName )
    {
        Task task = null;
        foreach( Task t in tasks )
        {
            if( t.name == taskName )
            {
                task = t;
                break;
            }
        }
        return task;
    }

    public void RemoveTask( TaskName taskName )
    {
        Task task = GetTask( taskName );
        if( task != null )
        {
            tasks.Remove( task );
        }
    }

    //添加任务
    public void AddTask( Task task )
    {
        if( null == task )
        {
            Debug.LogWarning( "creat task error!" );
            return;
        }
        leftTaskPercent += task.percent;
        // The percent is added first and rolled back on rejection; for example, with 90 already
        // added, a task of 20 gives 110 and is refused.
        if( leftTaskPercent > 100 )//不能超过最大进度
        {
            Debug.LogWarning( task.name + " percent " + task.percent + " is error!" );
            leftTaskPercent -= task.percent;
            return;
        }

        if( IsTaskNameInTasks( task.name ) )
        {
            Debug.LogWarning( task.name + " is in tasks!" );
            leftTaskPercent -= task.percent;
            return;
        }
        Log.PrintLog("add task:" + task.name);
        task.taskRoundId = taskRoundId;

        tasks.Add( task );
    }    

    public void ResetTask( TaskName taskName, TaskName preTaskName = TaskName.Null,bool autoExecute = true )
    {
        Task task = GetTask( taskName );
        if( null == task )
        {
            Debug.LogWarning( taskName +"is not in!" );
            return;
        }
        task.Reset( preTaskName );

        if( autoExecute && !task.IsNeedPreTask() && !task.isForceCancel)
        {
            task.ExecuteTask();
        }
    }

    public void AdditionalTask( Task task,bool autoExecute = true )
    {
        //重新计算任务百分比
        task.percent = 0;

        // Splits leftTaskPercent evenly over the existing tasks plus the new one and gives the new
        // task the remainder: with 70 left and 2 tasks, each existing task gets 23 and the new
        // task gets 70 - 69 = 1.
        uint everyTaskProgress = (uint)(leftTaskPercent / ( tasks.Count + 1 ));
        foreach( Task ta in tasks )
        {
            ta.percent = everyTaskProgress; 
        }  

        task.percent = leftTaskPercent - everyTaskProgress * ( (uint)tasks.Count + 1 );
        // Subtracting here offsets the add in AddTask, so leftTaskPercent ends unchanged at 70 in
        // that example.
        leftTaskPercent -= task.percent;
        Log.PrintLog("AdditionalTask " + task.name + " percent:" +task.percent);

        task.isCompleted = false;
        AddTask( task );
        //当前终了的任务添加前置任务是不执行的，这里需要执行
        if( autoExecute )
        {
            // Prerequisites not in the list are dropped, stepping i back so the element shifted
            // into slot i is checked.
            for( int i = 0;i < task.preTasks.Count; i++ )
            {
                TaskName taskName = task.preTasks[i];
                Task t = GetTask( taskName );
                if( null == t )
                {
                    task.preTasks.Remove( taskName );
                    i--;
                }
            }
            //需要检测下前置任务是否存在
            if( task != null && !task.IsNeedPreTask() && !task.isForceCancel)
            {
                task.ExecuteTask();
            }
        }
    }

    //前置任务完成,执行下步任务
    public void TaskCompleted( TaskName taskName )
	{
        Task task = GetTask( taskName );
        if( task != null )
        {
            // A task from another round, or one already completed, is ignored; a name with no task
            // in the list still goes on to the checks below.
            if( task.taskRoundId != taskRoundId )
            {
                Debug.LogWarning( taskName + " isn't this round!" );
                return;
            }
            if( task.isCompleted )
            {
                Debug.LogWarning( taskName + " don't complete again!" );
                return;
            }
        }

        Log.PrintLog("complete:"+taskName);
        //当前完成的任务可能是后加的，这里需要检测一下
        if( IsTaskNameInTasks( taskName ) )
        {
            task.isCompleted = true; 
            CompeleteProgress();
        }
        if( IsCompeleted() && !isAllTasksCompleted )
        {
            AllTaskOver();
        }
        //当前完成的任务可能有些是后加的，以前这些任务是执行不了的，现在需要执行一下
        foreach( Task t in tasks )
        {
            // Every idle task still waiting on prerequisites receives the finished task's name
            // through ExecuteCompleteTask.
            if( null != t && !t.isExecuting && t.IsNeedPreTask() && !t.isForceCancel)
            {
                t.ExecuteCompleteTask( taskName );
            }
        }
	}

    public void AllTaskOver()
    {
        Timeout.RemoveTimeout(this.gameObject);

        isExecuting = false;


        // The flag keeps AllTaskOver from running twice in one round; ResetTaskManager clears it.
        isAllTasksCompleted = true;
        // Forces the scene loader's progress to full before the handler runs.
        MonoBehaviorSingleton<SceneLoaderManager>.Instance.LoadProgress(1f);
        if( tasksComplatedHandler != null )
        {
            tasksComplatedHandler();
        }
    }
    private float CalculateCompletedProgress()
    {
        // Example: with leftTaskPercent at 30, the result is 0.7.
        float completed = ((float)(100 - leftTaskPercent))/100f;
        return completed;
    }

    public void StartProgress(uint progress)
    {
        leftTaskPercent -= progress;
        if( null != loadProgressMaxValueChangeHandler )
        {
            loadProgressMaxValueChangeHandler( CalculateCompletedProgress() );
        }
    }
    public void CompeleteProgress()
    {
        if( loadProgressHandler != null )
        {
            loadProgressHandler( CalculateCompletedProgress() );
        }
    }

    //强制中断任务
    public void ForceCancelTask()
    {
        Timeout.RemoveTimeout(this.gameObject);

        // With no tasks, only the executing flag is cleared.
        if( tasks.Count == 0 )
        {
            isExecuting = false;
            return;//登录界面就不需要中断任务
        }
        if( !isExecuting )
        {
            Debug.LogWarning("Task no executing,dont need cancel!");
        }
        isExecuting = false;
        foreach( Task task in tasks )
        {
            // Cancelled tasks are skipped by StartTasks, ResetTask, AdditionalTask and the loop in
            // TaskCompleted.
            task.isForceCancel = true;
        }
    }

    void TimeoutCallback()
    {
        // Reports a network error only if the round is still running when the timeout set in
        // StartTasks fires.
        if( isExecuting )
        {
            Singleton<SocketErrorManager>.Instance.NetworkErrorTasks(true);
        }
    }
}
