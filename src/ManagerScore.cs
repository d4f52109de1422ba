/*
 * Tracks the level score and animates it: SetScore raises scoreTarget, while Update walks the
 * displayed scoreCount up toward it in timed steps. FlyText reuses pooled floating labels gathered
 * from the children of three parent transforms. SetScoreStar turns the final target into a grade
 * of 1 to 3 stars, using the enemy and bullet counts from ManagerCanvas.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ManagerScore : MonoBehaviour 
{
	public static ManagerScore Instance;

	public Transform trasFly1000, trasFly2000, trasFly3000;
	public List<GameObject> Fly1000 = new List<GameObject>();
	public List<GameObject> Fly2000 = new List<GameObject>();
	public List<GameObject> Fly3000 = new List<GameObject>();

	public int scoreTarget;
	public int scoreCount;
	public Text scoreText;
	public float timerdelay;
	float timercount = 0;

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start() 
	{
		for (int i = 0; i < trasFly1000.childCount; i++)
		{
			Fly1000.Add(trasFly1000.GetChild(i).gameObject);
		}
		for (int i = 0; i < trasFly2000.childCount; i++)
		{
			Fly2000.Add(trasFly2000.GetChild(i).gameObject);
		}
		for (int i = 0; i < trasFly3000.childCount; i++)
		{
			Fly3000.Add(trasFly3000.GetChild(i).gameObject);
		}
	}

	// Update is called once per frame
	void Update() 
	{
		if (scoreCount < scoreTarget)
		{
			timercount += Time.deltaTime;
			if (timercount > timerdelay)
			{
				timercount = 0;
				// Takes steps of 800 first and then steps of 100; counting from 0 toward 2500, the
				// display shows 800, 1600, 2400 and then 2500.
				if (scoreCount + 800 <= scoreTarget)
				{
					scoreCount += 800;
				}
				else if (scoreCount + 100 <= scoreTarget)
				{
					scoreCount += 100;
				}
					scoreText.text = scoreCount + "";
			}
		}
	}

	public void SetScore(int setScore)
	{
		scoreTarget = scoreTarget + setScore;
	}
	int index1, index2, index3;
	public void FlyText(int index, Vector3 po)
	{
		switch (index)
		{
			case 1:
				Fly1000[index1].transform.position = po;
				Fly1000[index1].SetActive(true);
				index1++;
				// Each pool is used in turn, and its index goes back to 0 once it reaches Count -
				// 1.
				if (index1 >= Fly1000.Count -1)
				{
					index1 = 0;
				}
				break;
			case 2:
				Fly2000[index2].transform.position = po;
				Fly2000[index2].SetActive(true);
				index2++;
				if (index2 >= Fly2000.Count - 1)
				{
					index2 = 0;
				}
				break;
			case 3:
				Fly3000[index3].transform.position = po;
				Fly3000[index3].SetActive(true);
				index3++;
				if (index3 >= Fly3000.Count - 1)
				{
					index3 = 0;
				}
				break;
			default:
				break;

		}
	}

	public int SetScoreStar()
	{
		int star = 0;
		//set score min of Star 
		float score1star = 0.65f * (ManagerCanvas.Instance.saveEmnemyScence* 2000f + ManagerCanvas.Instance.bulletScence * 3000);
		float score2star = 0.4f * (ManagerCanvas.Instance.saveEmnemyScence * 2000f + ManagerCanvas.Instance.bulletScence * 3000);
		//3 star
		if (scoreTarget > score1star)
		{
			star = 3;
		}
		else
			if (scoreTarget > score2star)
		{
			star = 2;
		}
		else
		{
			star = 1;
		}
		
		return star;
	}
}
