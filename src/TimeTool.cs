/*
 * Converts between DateTime and seconds counted from 1970-01-01, detects when two such timestamps
 * fall on different calendar days, and formats durations as zero-padded text. Both converters
 * build the same ToLocalTime epoch, so their round trips agree.
 */
using UnityEngine;
using System;
public class TimeTool
{
	//获取当前时间 Unix 时间戳,从1970年1月1日（UTC/GMT的午夜）开始所经过的秒数
	public static double GetCurTimeUnix(){
		return ConvertDateTime2Unix(DateTime.Now);
	}
	//将Unix时间戳转换为DateTime
	public static System.DateTime ConvertUnix2DateTime(double timeStamp)
	{
		DateTime dateTimeStart = DateTime.MinValue;
		dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
		return dateTimeStart.AddSeconds(timeStamp);
	}
	//将c# DateTime时间格式转换为Unix时间戳格式
	public static double ConvertDateTime2Unix(System.DateTime time)
	{
		double intResult = 0;
		System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
		intResult = (time - startTime).TotalSeconds;
		return intResult;
	}
	//rev 上次发生时间
	//cur 这次发生时间

	public static bool IsChangeDay(double rev,double cur)
	{
		// Compares the year, month and day of the converted dates, so 23:59 and 00:01 of the next
		// day count as a change.
		DateTime pevTime = ConvertUnix2DateTime(rev);
		DateTime curTime = ConvertUnix2DateTime(cur);
		if(!pevTime.Year.Equals(curTime.Year))
		{
			return true;
		}
		if(!pevTime.Month.Equals(curTime.Month))
		{
			return true;
		}
		if(!pevTime.Day.Equals(curTime.Day))
		{
			return true;
		}
		return false;
	}
	
	//e.g = t(int)=3661 
	
	//return   string="01:01:01" 
	public static string Time2Normal(int t){
		int totalSec = t;
		// Hours are not capped at 24, so 90000 gives "25:00:00".
		int hour = totalSec / 3600;
		totalSec = totalSec - hour * 3600;
		int min = totalSec / 60;
		totalSec = totalSec - min * 60;
		int sec = totalSec;
		return GetLegalFormat(hour)+":"+GetLegalFormat(min)+":"+GetLegalFormat(sec);   
	}
	public static string Time2Normal2(int _time){
		int totalSec = _time;
		// The input is milliseconds and the last field is hundredths: 65432 gives min 1 and 5432
		// left, then sec 5 and ms 4320, and 4320/100 is 43, so the result is "01:05:43".
		int min = totalSec / 60000;
		totalSec = totalSec - min * 60000;
		int sec = totalSec / 1000;
		int ms = (totalSec%1000)*10;
		return GetLegalFormat(min)+":"+GetLegalFormat(sec)+":"+GetLegalFormat(ms/100);   
	}
	private static string GetLegalFormat( int num)
	{
		if(num < 10)
		{
			return "0"+num;
		}
		return num.ToString();
	}
}
