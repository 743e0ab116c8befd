/*
 * Spawns balloon targets on a 5 by 3 grid for the assessment levels and logs pointer tracking to
 * CSV files. Start builds the 15 grid positions and shuffles them, and in "SimpleAssessment" it
 * places a balloon on every cell at once. In "Assessment", FixedUpdate shows one target at a time
 * in shuffled order, stepping whenever EndScript.timer reaches limit. Each step removes the
 * previous target with a Det effect, opens a new CSV for the next position and spawns it there.
 * Between steps it pulses the balloon's scale and, after intervalTime, samples the pointer into
 * the file, Gc_x/Gc_y/Gc_count and the target's distance totals. OnDestroy and OnApplicationQuit
 * close the shared writer.
 */
using System;
using System.IO;
using UnityEngine;

public class TargetCreate_assessment : MonoBehaviour
{
	public Material balloon_ClearMaterial;

	public static StreamWriter sw;

	public static FileInfo fi;

	/// <summary>
	/// Pointer x summed per target, indexed by arraycount - 1. Dividing by Gc_count gives the mean.
	/// </summary>
	public static float[] Gc_x;

	public static float[] Gc_y;

	public static int[] Gc_count;

	public GameObject target_original_red;

	public GameObject target_original_blue;

	public GameObject target_original_green;

	private GameObject target_create;

	public static float sizedown;

	private int rand;

	private int rand_color;

	public Material red;

	public Material green;

	public Material blue;

	public static Vector2[] pos_array;

	private DateTime dateNow;

	private float posX_rand;

	private float posY_rand;

	public static int arraycount;

	/// <summary>
	/// Timer threshold for a step: 2 before the first target, 5 after.
	/// </summary>
	private int limit;

	public GameObject Det;

	public static bool start_flag = true;

	/// <summary>
	/// Counts pulse steps: growth while at most 10, then two shrink steps.
	/// </summary>
	public static int startcount = 0;

	private float intervalTime = 1f;

	/// <summary>
	/// Set when a target spawns and cleared once an early pop has moved the timer on.
	/// </summary>
	private bool target_spawned;

	/// <summary>
	/// Leaving the scene does the same as quitting.
	/// </summary>
	private void OnDestroy()
	{
		OnApplicationQuit();
	}

	private void OnApplicationQuit()
	{
		if (Manager.Game_level == "Assessment" && sw != null)
		{
			sw.Close();
			sw = null;
		}
	}

	private void Start()
	{
		target_spawned = false;
		sizedown = 1f;
		Gc_x = new float[15];
		Gc_y = new float[15];
		Gc_count = new int[15];
		dateNow = DateTime.Now;
		// Tagged objects are halved, matching the 2 added to target_count for each spawn below.
		Manager.target_count = GameObject.FindGameObjectsWithTag("Target").Length / 2;
		pos_array = new Vector2[15];
		for (int i = 0; i <= 4; i++)
		{
			for (int j = 0; j <= 2; j++)
			{
				// x steps by 6.88 from -14 (up to 13.52) and y by 6.6 from -7.2 (up to 6.0). Index
				// i + j * 5 fills slots 0 to 14 once each.
				pos_array[i + j * 5].x = -14f + i * 4f * 1.72f;
				pos_array[i + j * 5].y = -7.2f + j * 4f * 1.65f;
			}
		}
		arraycount = 0;
		// The shuffled order is the order in which Assessment visits the cells.
		pos_array = MyExtentions.Shuffle(pos_array);
		limit = 2;
		if (!(Manager.Game_level == "SimpleAssessment"))
		{
			return;
		}
		for (int k = 0; k <= 4; k++)
		{
			for (int l = 0; l <= 2; l++)
			{
				posX_rand = -14f + k * 4f * 1.72f;
				posY_rand = -7.2f + l * 4f * 1.65f;
				rand_color = UnityEngine.Random.Range(0, 3);
				// The red prefab is always used. Random.Range(0, 3) gives 0, 1 or 2, so exactly
				// one material branch applies.
				target_create = UnityEngine.Object.Instantiate(target_original_red);
				target_create.GetComponent<Target_Manager>().target_BreakTime = 0.5f;
				target_create.transform.position = new Vector3(posX_rand, posY_rand, 5.46f);
				if (rand_color == 0)
				{
					target_create.GetComponentInChildren<MeshRenderer>().material = red;
				}
				if (rand_color == 1)
				{
					target_create.GetComponentInChildren<MeshRenderer>().material = blue;
				}
				if (rand_color == 2)
				{
					target_create.GetComponentInChildren<MeshRenderer>().material = green;
				}
				Manager.target_count += 2;
			}
		}
	}

	private void FixedUpdate()
	{
		if (Manager.debug_mode)
		{
			// Alpha is 0.25 in debug mode and 0 otherwise. This runs on every step at any level.
			balloon_ClearMaterial.color = new Color(balloon_ClearMaterial.color.r, balloon_ClearMaterial.color.g, balloon_ClearMaterial.color.b, 0.25f);
		}
		else
		{
			balloon_ClearMaterial.color = new Color(balloon_ClearMaterial.color.r, balloon_ClearMaterial.color.g, balloon_ClearMaterial.color.b, 0f);
		}
		if (!(Manager.Game_level == "Assessment"))
		{
			return;
		}
		// Reaching limit ends the current target's slot, or starts the first.
		if (EndScript.timer >= limit)
		{
			// arraycount >= 1 means a previous target exists, the fifteenth too. It is removed
			// and the Det effect shows for 1 second.
			if (arraycount >= 1 && arraycount <= 15 && target_create != null)
			{
				GameObject det_effect = UnityEngine.Object.Instantiate(Det.gameObject, target_create.GetComponent<Transform>().position, Quaternion.identity);
				VibemanState.Write_Messeage("9");
				start_flag = true;
				startcount = 0;
				UnityEngine.Object.Destroy(target_create.GetComponent<Transform>().root.gameObject);
				UnityEngine.Object.Destroy(target_create);
				Manager.destroy_count++;
				Manager.target_count -= 2;
				UnityEngine.Object.Destroy(det_effect.gameObject, 1f);
			}
			// Once all 15 are used, each step only bumps arraycount past 15, so the removal above
			// is skipped from then on.
			if (arraycount >= 15)
			{
				arraycount++;
				return;
			}
			// The time parts are padded to two digits. A start at 9:05:03 gives "090503array0.csv".
			fi = new FileInfo(dateNow.ToString("HHmmss") + "array" + arraycount.ToString() + ".csv");
			// Each target gets its own file, whose first line is the target position.
			if (sw != null)
			{
				sw.Close();
			}
			sw = fi.AppendText();
			posX_rand = pos_array[arraycount].x;
			posY_rand = pos_array[arraycount].y;
			sw.WriteLine(posX_rand.ToString() + "," + posY_rand.ToString());
			rand_color = UnityEngine.Random.Range(0, 3);
			target_create = UnityEngine.Object.Instantiate(target_original_red);
			target_create.GetComponent<Target_Manager>().target_BreakTime = 1.5f;
			// Scale starts at 0.4. The pulse below grows it by 0.03 for 11 steps to 0.73, then
			// shrinks it twice to 0.67.
			target_create.transform.root.transform.Find("balloon main").transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			target_create.transform.position = new Vector3(posX_rand, posY_rand, 5.46f);
			if (rand_color == 0)
			{
				target_create.GetComponentInChildren<MeshRenderer>().material = red;
			}
			if (rand_color == 1)
			{
				target_create.GetComponentInChildren<MeshRenderer>().material = blue;
			}
			if (rand_color == 2)
			{
				target_create.GetComponentInChildren<MeshRenderer>().material = green;
			}
			Manager.target_count += 2;
			// Restarting the timer starts the next slot. intervalTime and limit are measured from
			// here.
			EndScript.timer = 0f;
			EndScript.set_time = Time.time;
			arraycount++;
			limit = 5;
			target_spawned = true;
		}
		else if (target_create != null)
		{
			if (start_flag)
			{
				if (startcount <= 10)
				{
					target_create.transform.root.transform.Find("balloon main").transform.localScale = new Vector3(target_create.transform.root.transform.Find("balloon main").transform.localScale.x + 0.03f, target_create.transform.root.transform.Find("balloon main").transform.localScale.y + 0.03f, target_create.transform.root.transform.Find("balloon main").transform.localScale.z + 0.03f);
					startcount++;
				}
				else
				{
					target_create.transform.root.transform.Find("balloon main").transform.localScale = new Vector3(target_create.transform.root.transform.Find("balloon main").transform.localScale.x - 0.03f, target_create.transform.root.transform.Find("balloon main").transform.localScale.y - 0.03f, target_create.transform.root.transform.Find("balloon main").transform.localScale.z - 0.03f);
					startcount++;
					if (startcount > 12)
					{
						start_flag = false;
						startcount = 0;
					}
				}
			}
			// Sampling starts only once a second has passed since the spawn.
			if (!(EndScript.timer >= intervalTime))
			{
				return;
			}
			sw.WriteLine(Input.mousePosition.x + "," + Input.mousePosition.y);
			// arraycount was incremented after the spawn, so arraycount - 1 is the current
			// target's slot.
			Gc_x[arraycount - 1] += Input.mousePosition.x;
			Gc_y[arraycount - 1] += Input.mousePosition.y;
			Gc_count[arraycount - 1]++;
			// The target's position on screen, in pixels as the pointer is.
			Vector3 onScreen = Camera.main.WorldToScreenPoint(target_create.transform.position);
			// Distance in pixels between the target and the pointer. distance_sum / distance_count
			// gives the mean error.
			target_create.GetComponent<Target_Manager>().distance_sum += Mathf.Sqrt((onScreen.x - Input.mousePosition.x) * (onScreen.x - Input.mousePosition.x) + (onScreen.y - Input.mousePosition.y) * (onScreen.y - Input.mousePosition.y));
			target_create.GetComponent<Target_Manager>().distance_count++;
		}
		else
		{
			// The target was popped early. Setting the timer to limit makes the next step spawn
			// the next target, and target_spawned makes this happen only once.
			if (target_spawned)
			{
				limit = 5;
				EndScript.timer = limit;
				EndScript.set_time = 0f;
				start_flag = true;
				target_spawned = false;
			}
		}
	}
}
