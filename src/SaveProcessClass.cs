/*
 * Keeps per-user settings as string key/value pairs in a static dictionary, backed by a CSV file
 * named after the user in a Settings folder beside the data path. Load must run before the
 * getters: it empties the dictionary and fills it from the file, or writes a default file and
 * fills the dictionary with the same defaults. Set_Value and Set_Values change entries and then
 * rewrite the whole file under the name from Option_Manager.Get_Number_PlayerName. Reading a key
 * that is absent throws KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;

public class SaveProcessClass : MonoBehaviour
{
	/// <summary>
	/// Each Load replaces this dictionary, so entries set before Load are discarded.
	/// </summary>
	static Dictionary<string,string> user_Datas= new Dictionary<string,string>();

	[SerializeField] static bool is_Updata = true;

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Space))
		{
			// This throws KeyNotFoundException if the loaded settings lack that key.
			Debug.Log(user_Datas[Option_Manager.pointerView_Key]);
		}
	}

	public static void Load(string user)
	{
		user_Datas = new Dictionary<string, string>();
		// "/../" moves one folder up from the data path, so settings live outside the data folder
		// itself.
		string path = Application.dataPath+"/../YOUR_RESOURCES/Settings/";
		// CreateDirectory does nothing when the folder already exists.
		Directory.CreateDirectory(path);
		string file_Path = path+ user +"_Settings.csv";

		if(File.Exists(file_Path))
		{
			using(var reader = new StreamReader(file_Path))
			{
				while(!reader.EndOfStream)
				{
		            // Only the first two fields of a line are kept, so "Difficulty,1" gives key
		            // "Difficulty" and value "1"; a line with no comma throws
		            // IndexOutOfRangeException, and a repeated key makes Add throw
		            // ArgumentException.
		            var values = reader.ReadLine().Split(',');

					user_Datas.Add(values[0],values[1]);
				}
			}
		}
		else
		{
			Create_File(file_Path);
		}
	}

	static void Save(string user)
	{
		string path = Application.dataPath+"/../YOUR_RESOURCES/Settings/";
		Directory.CreateDirectory(path);
		// Passing false overwrites the file, writing one line per dictionary entry.
		using (var writer = new StreamWriter(path + user +"_Settings.csv", false))
		{
			foreach(var pair in user_Datas)
			{
				writer.WriteLine(pair.Key + ',' + String.Join(",", pair.Value));
			}
		}
		Debug.Log("セーブ完了");
	}

	public static void Set_Value(string key,string value)
	{
		user_Datas[key] = value;
		// Every single change rewrites the whole file.
		Save(Option_Manager.Get_Number_PlayerName);
	}

	public static void Set_Values(string[] keys,string[] values)
	{
		for(int i=0;i<keys.Length;i++)
		{
			// Keys and values are paired by index, so values must be at least as long as keys, and
			// any extra values are ignored.
			user_Datas[keys[i]] = values[i];
		}
		Save(Option_Manager.Get_Number_PlayerName);
	}


	//Int32はセーブの時点でstring
	//logtxtを作るとき
	public static string  Get_UserData_Value(string key)
	{
		// This throws KeyNotFoundException when Load has not supplied the key.
		return user_Datas[key];
	}

	//とりあえず作っておこう
	public static void Create_File(string file_path)
	{
		// Each default line is written and the same key is added to the dictionary; Add throws on
		// a duplicate, which Load avoids by emptying the dictionary first.
		using (var writer = new StreamWriter(file_path))
		{
			 //難易度設定
			 writer.WriteLine("Difficulty,"+1);//csv,なので、半角スペースを開けるのはおかしいよね
			 user_Datas.Add("Difficulty","1");

			 //BaloonSizeの設定

			 writer.WriteLine("Balloon_Size,"+1);
			 user_Datas.Add("Balloon_Size","1");



			 //円探索の生成数
			 string target_Create_Num = (5).ToString();

			 writer.WriteLine("CreateTargetNum_Pop,"+target_Create_Num);
			 writer.WriteLine("CreateTargetNum_Sky,"+target_Create_Num);
			 writer.WriteLine("CreateTargetNum_Dino,"+target_Create_Num);
			 writer.WriteLine("CreateTargetNum_Invader,"+target_Create_Num);

			 user_Datas.Add("CreateTargetNum_Pop",target_Create_Num);
			 user_Datas.Add("CreateTargetNum_Sky",target_Create_Num);
			 user_Datas.Add("CreateTargetNum_Dino",target_Create_Num);
			 user_Datas.Add("CreateTargetNum_Invader",target_Create_Num);

			 //円探索の滞空時間設定
			 string  dwell_time = "1.0";

			 writer.WriteLine("Dwell_Time_Pop,"+dwell_time);
			 writer.WriteLine("Dwell_Time_Sky,"+dwell_time);
			 writer.WriteLine("Dwell_Time_Dino,"+dwell_time);
			 writer.WriteLine("Dwell_Time_Invader,"+dwell_time);

			 user_Datas.Add("Dwell_Time_Pop",dwell_time);
			 user_Datas.Add("Dwell_Time_Sky",dwell_time);
			 user_Datas.Add("Dwell_Time_Dino",dwell_time);
			 user_Datas.Add("Dwell_Time_Invader",dwell_time);

			 //ゲーム時間の設定

			 string  game_Time = (40).ToString();
			 writer.WriteLine("GameTime_Pop,"+game_Time);
			 writer.WriteLine("GameTime_Sky,"+game_Time);
			 writer.WriteLine("GameTime_Dino,"+game_Time);
			 writer.WriteLine("GameTime_Invader,"+game_Time);

			 user_Datas.Add("GameTime_Pop",game_Time);
			 user_Datas.Add("GameTime_Sky",game_Time);
			 user_Datas.Add("GameTime_Dino",game_Time);
			 user_Datas.Add("GameTime_Invader",game_Time);

			 //円の動きの設定

			 writer.WriteLine("targetMovement,Flow");
			 user_Datas.Add("targetMovement","Flow");

			 //円の出現数設定
			 writer.WriteLine("Appearance,0");
			 user_Datas.Add("Appearance","0");

			 //各ゲームの設定-------------------

			 //ポップの設定
			 writer.WriteLine("TargetType,"+"0");
			 writer.WriteLine("PuyoRotateMode,"+"Turn");

			 user_Datas.Add("TargetType","0");
			 user_Datas.Add("PuyoRotateMode","Turn");

			 //背景の設定
			 writer.WriteLine("BackGround,"+"0");

			 user_Datas.Add("BackGround","0");

			 //ポインターの表示
			 writer.WriteLine("PointerView,"+false.ToString());//ポインター
			 user_Datas.Add("PointerView",false.ToString());//

			 //スイッチエフェクトの表示
			 writer.WriteLine("ShooterEnabled,"+true.ToString());//シューターが光る
			 user_Datas.Add("ShooterEnabled",(true.ToString()));//

			 //テキストの表示
			 writer.WriteLine("TextEnabled,"+true.ToString());//テキスト光る
			 user_Datas.Add("TextEnabled",true.ToString());//

			 //背景移動
			 writer.WriteLine("BackMove,"+true.ToString());//背景固定とか
			 user_Datas.Add("BackMove",true.ToString());//

			 //飛ぶ風船設定
			 writer.WriteLine("Balloon_Mode,Explosion");//ブレイク、爆発する

			 user_Datas.Add("Balloon_Mode","Explosion");

			 //注意喚起の設定
			 writer.WriteLine("AttentionState,None");//注意喚起(テキスト設定)

			 user_Datas.Add("AttentionState","None");

			 writer.WriteLine("AttentionState_Num,1");//注意喚起(テキスト設定)

			 user_Datas.Add("AttentionState_Num","1");

			 writer.WriteLine("DwellAttentionState,None");//注意喚起(テキスト設定)

		 	 writer.WriteLine("DwellAttention,"+false.ToString());//滞空型の注意喚起

			 user_Datas.Add("DwellAttentionState","None");

			 user_Datas.Add("DwellAttention",false.ToString());//滞空型の注意喚起
		}
	}

}
