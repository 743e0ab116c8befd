/*
 * Measures how many seconds have passed since a fixed start time, and Value recomputes this from
 * the current clock on every read.
 */
using UnityEngine;

using System;


public class Deltatime
{
	public readonly DateTime StartTime;

	public Deltatime(DateTime startTime)
	{


		StartTime = startTime;
	}

	//経過時間を調べる
	//初期化できないので、メンバー変数には持たないでおこうじゃないか
	public double Value
	{
		get
		{
			//DatetimeTimeSpanはミリ秒とかで示せるようになっている
				return (DateTime.Now - StartTime).TotalSeconds;
		}
	}
}
