/*
 * Keeps the best score and stars of each stage, grouped by chapter. They are loaded from
 * persistent storage in Awake and saved after every progress update and on pause or quit. Results
 * come in through ComputeProgress, which grows the lists as needed, and totals are summed afresh
 * on every read. CurrentStage is a separate running tally that elements add to during play.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChapterController : MonoBehaviour 
{

	/// <summary>
	/// Set in Awake, so the last instance to wake replaces any earlier one.
	/// </summary>
	public static ChapterController Instance;

	#region fields

	public List<Chapter> Chapters;

	public Stage CurrentStage;

	[System.Serializable]
	public class Stage
	{
		public int Score;
		public int Stars;
	}

	[System.Serializable]
	public class Chapter
	{
		public int TotalScore 
		{
			get 
			{
				int result = 0;
	
				for (int i = 0; i < Stages.Count; i++)
				{
					result += Stages[i].Score;
				}
	
				return result;
			}
		}
	
		public int TotalStars 
		{
			get 
			{
				int result = 0;

				for (int i = 0; i < Stages.Count; i++)
				{
					result += Stages[i].Stars;
				}
	
				return result;
			}
		}

		public List<Stage> Stages = new List<Stage>();
	}

	public int TotalScore 
	{
		get 
		{
			int score = 0;

			for (int i = 0; i < Chapters.Count; i++) 
			{
				for (int j = 0; j < Chapters[i].Stages.Count; j++) 
				{
					score += Chapters[i].Stages[j].Score;
				}
			}

			return score;
		}
	}

	public int TotalStars 
	{
		get 
		{
			int stars = 0;
			
			for (int i = 0; i < Chapters.Count; i++) 
			{
				for (int j = 0; j < Chapters[i].Stages.Count; j++) 
				{
					stars += Chapters[i].Stages[j].Stars;
				}
			}
			
			return stars;
		}
	}
	#endregion

	#region methods

	public void Awake()
	{
		Instance = this;

		Load();
	}

	/// <summary>
	/// Adds at most one chapter and one stage per call, so each index may be at most one past its
	/// list's end: with 2 chapters, chapterIndex 2 appends a new chapter. Returns the replaced
	/// score only when the new one is higher: stored 1500 and new 2000 returns 1500. A new stage or
	/// a lower score returns 0.
	/// </summary>
	public int ComputeProgress (int chapterIndex, int stageIndex, int score, int stars)
	{
		int previousScore = 0;

		if (chapterIndex >= Chapters.Count) 
		{
			Chapters.Add (new Chapter ());
		}

		if (stageIndex >= Chapters [chapterIndex].Stages.Count) 
		{
			Chapters [chapterIndex].Stages.Add (new Stage () {Score = score, Stars = stars});
		} 
		else 
		{
			// Stars are replaced together with the score, even if the new run earned fewer.
			if (score > Chapters [chapterIndex].Stages[stageIndex].Score)
			{
				previousScore = Chapters [chapterIndex].Stages[stageIndex].Score;

				Chapters [chapterIndex].Stages[stageIndex].Score = score;
				Chapters [chapterIndex].Stages[stageIndex].Stars = stars;
			}
		}
	
		Save ();

		return previousScore;
	}
	#endregion

	#region persistance

	private void Load()
	{
		List<Chapter> chapters = ExtensionMethods.DeserializeFromPersistentDataPath<List<Chapter>>("Chapters");
		
		// With no saved data, the list assigned in the Inspector stays.
		if (chapters != null) {
			Chapters = chapters;
		}
	}
	
	public void Save()
	{
		ExtensionMethods.SaveToPersistentDataPath<List<Chapter>>(Chapters, "Chapters");
	}
	
	private void OnApplicationPause (bool pauseStatus)
	{
		Save ();
	}
	
	private void OnApplicationQuit()
	{
		Save ();
	}
	#endregion
}
