/*
 * Keeps one shared manager that fills engine.pdb.ArrayJob with jobs, advances job progress by name
 * and pushes the first three jobs into the matching prefabs. Ctr must run first; until then the
 * other methods do nothing.
 */
using UnityEngine;

public class JobManager : MonoBehaviour {
	
	#region declaration variable
	
	public static JobManager sharedJobManager;
	public Engine engine ;
	private bool managerReady = false;
	public PrefabJob tempRefreshJob;
	#endregion
	void Awake()
	{
		// The first instance stays shared, and any later copy destroys its own object.
		if(sharedJobManager!=null && sharedJobManager!=this)
		{
			Destroy(gameObject);
		}
		else
		{
			sharedJobManager = this;
		}
	}
	public void Ctr () 
	{
		Debug.Log("constructor job manager");
		managerReady = true;
		// With one saved job, three more are added, giving four.
		if(engine.pdb.ArrayJob.Count < 3)
		{
			engine.pdb.ArrayJob.Add(new Job(engine));
			engine.pdb.ArrayJob.Add(new Job(engine));
			engine.pdb.ArrayJob.Add(new Job(engine));
		}
	}
	public void SetNewJobs(int index ){
		if(managerReady == false)
		{
			return;
		}
		engine.pdb.ArrayJob[index].refreshJob(engine);
	}
	public void RefreshTabJobs()
	{
		if(managerReady == false)
		{
			return;
		}
		// Needs at least three prefabs and jobs, or indexing throws.
		for(int i=0; i<3; i++){
			PrefabJob prefabJob = engine.ArrayPrefabJob[i];
			Job job = engine.pdb.ArrayJob[i];
			prefabJob.ctr(engine,job);
		}
	}
	public void IncrementJobNumber(Job.enumJobName whatJob, int number =1)
	{
		if(managerReady == false)
		{
			return;
		}
		bool refresh = false;
		
		for(int i =0; i< engine.pdb.ArrayJob.Count; i++)
		{
			if(engine.pdb.ArrayJob[i].jobName == whatJob)
			{
				refresh = true;
				engine.pdb.ArrayJob[i].currentProgressNumber += number;
				// Caps progress: 9 plus 3 with a max of 10 gives 10.
				if(engine.pdb.ArrayJob[i].currentProgressNumber > engine.pdb.ArrayJob[i].maxProgressNumber )
				{
					engine.pdb.ArrayJob[i].currentProgressNumber = engine.pdb.ArrayJob[i].maxProgressNumber;
				}
			}
		}
		// Redraws only when some job matched.
		if(refresh == true)
		{
			RefreshTabJobs();
		}
	}
}
