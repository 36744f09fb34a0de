/*
 * Static helpers used across the game: string and number formatting, NGUI widget layout and
 * colouring, transform parenting, list shuffling, time-slot math, MD5 and Base64 conversion,
 * bit-rotation encoding of ints and floats, and WWW download coroutines. The only shared state is
 * the line list cached by GetNotInputText. The encode and decode helpers are inverse pairs.
 * ConvertIntDatetime builds a MyDateTime, which splits a second count into calendar fields, and
 * the date-string helpers read those fields.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System;
using System.IO;
using LitJson;
using System.Security.Cryptography;

public class MsUtils
{
    /// <summary>
    /// Cache of the lines from GetNotInputText; null until the first call, after which every caller
    /// gets the same ArrayList.
    /// </summary>
    public static ArrayList notInputText;
    public MsUtils()
    {

    }

    /// <summary>
    /// Log 这个函数,为了全局统一打标记,方便未来的开关
    /// </summary>
    public static bool Log(string val)
    {
		return true;
    }
    

	public static ArrayList GetNotInputText()
	{
		 // Once loaded, the list is never reloaded, so changes a caller makes to the returned
		 // ArrayList are seen by later callers.
		 if (notInputText != null)
		 {
		 	return notInputText;
		 }
		
		notInputText = LoadFile(Application.persistentDataPath + "//" + "Resources","cannotinputtext.txt");
		return notInputText;
	}
    
    /// <summary>
    /// Reads the text asset named cannotinputtext from Resources and returns one ArrayList entry
    /// per line, with line breaks removed.
    /// </summary>
    public static ArrayList LoadFile(string path,string name) 
    { 
        ArrayList w_arrlist = new ArrayList();  
        // If the resource is missing, txt is null and txt.text throws.
        TextAsset txt = (TextAsset)Resources.Load("cannotinputtext");
        StringReader sr = new StringReader(txt.text);
        // The asset can be unloaded before the lines are read because the StringReader already
        // holds the text as a string.
        Resources.UnloadAsset(txt);
        //释放asset，防止内存多次加载
        string line;
        while((line = sr.ReadLine()) != null)
        {
            w_arrlist.Add(line);
        }
        sr.Close();
        sr.Dispose();
        return w_arrlist;
    } 

    

    /// <summary>
    /// prefab名称转化,当prefab路径太长不好看,只保留其实际名称
    /// </summary>
    public static string getPrefabName(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return str;
        }

        // Keeps everything after the last '/', so "UI/Panels/Main" gives "Main"; input without a
        // slash comes back as is, and a trailing slash gives an empty string.
        int i = str.LastIndexOf('/');
        if (i != -1)
        {
            str = str.Substring(i + 1, str.Length - i - 1);
        }
        return str;
    }

    /// <summary>
    /// 裁剪prefab的名称
    /// </summary>
    public static string trimPrefabName(string str)
    {
        return getPrefabName(str);
    }

    /// <summary>
    ///  设置child transform,并归类父对象为parent
    /// </summary>
    public static void connectTransform(Transform child, Transform parent)
    {
        // Defaults are zero local position, unit scale and zero rotation, so the child sits at the
        // parent's origin.
        connectTransform(child, parent, Vector3.zero, Vector3.one, Vector3.zero);
    }

    /// <summary>
    ///  设置child transform,并归类父对象为parent
    /// </summary>
    public static void connectTransform(Transform child, Transform parent, Vector3 pos, Vector3 scale, Vector3 rotation)
    {
        if (child == null)
        {
            return;
        }
        // With a null parent the child keeps its current parent, but its local scale, position and
        // rotation are still overwritten.
        if (parent != null)
        {
            child.parent = parent;
        }
        child.localScale = scale;
        child.localPosition = pos;
        child.localEulerAngles = rotation;
    }

    /// <summary>
    /// 中间对齐界面
    /// </summary>
    public static void centerHWidgets(List<UIWidget> widgetList)
    {
        if (widgetList == null || widgetList.Count == 0)
        {
            return;
        }
        int w = 0;
        int l =  widgetList.Count;
        for( int i = 0; i < l ; i++)
        {
             w += widgetList[i].width;

        }

        // Lays the widgets out left to right, centred on x = 0, placing each at its own centre:
        // widths 100 and 50 give w = 150 and left = -75, so the first gets x = -25 and the second
        // 25 + 25 = 50. Integer division drops half pixels for odd widths.
        int left = -w / 2;
        for (int i = 0; i < l; i++)
        {
            Vector3 p = widgetList[i].transform.localPosition;
            p.x = (widgetList[i].width / 2) + left;
            widgetList[i].transform.localPosition = p;
            left += widgetList[i].width;
        }
    }

    /// <summary>
    /// 设置颜色,关闭渐变色效果
    /// </summary>
    public static void setTextColor(UILabel label, Color32 color)
    {
        if (label != null)
        {
            // Gradient is switched off first, so only the given colour is applied.
            label.applyGradient = false;
            label.color = color;
        }
    }

    /// <summary>
    ///  设置sprite的颜色
    /// </summary>
    public static void setSpriteColor(UISprite sprite, Color32 color)
    {
        if (sprite != null)
        {
            sprite.color = color;
        }
    }
    /// <summary>
    /// list中有效无效节点判断
    /// </summary>

    public static void trimList<T>(List<T> list)
    {
        if (list == null || list.Count == 0)
        {
            return;
        }

        int lastIndex = list.Count - 1;
        // Walks from the end so that RemoveAt does not shift entries still to be checked; only
        // nulls are removed and the order of the rest is kept.
        for (int i = lastIndex; i >= 0; i--)
        {
            if (list[i] == null)
            {
                list.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// //　一　二　三　四　五　六　七　八　九　十  转中文
    /// </summary>
    /// <param name="p_num"></param>
    /// <returns></returns>
    public static string GetBigNumByAlbNum(int p_num)
    {
        // Only 1 to 10 map to a Chinese numeral; any other value, including 0 and negatives,
        // returns an empty string.
        string result = string.Empty;
        if (p_num == 1)
        {
            return "一";
        }
        else if (p_num == 2)
        {
            return "二";
        }
        else if (p_num == 3)
        {
            return "三";
        }
        else if (p_num == 4)
        {
            return "四";
        }
        else if (p_num == 5)
        {
            return "五";
        }
        else if (p_num == 6)
        {
            return "六";
        }
        else if (p_num == 7)
        {
            return "七";
        }
        else if (p_num == 8)
        {
            return "八";
        }
        else if (p_num == 9)
        {
            return "九";
        }
        else if (p_num == 10)
        {
            return "十";
        }
        else
        {
            return result;
        }
    }


    //数组转字符串
/// <summary>
/// array转string.
/// </summary>
/// <returns>The to string.</returns>
/// <param name="objList">Object list.</param>
/// <param name="strFunc">String func.</param>
    public static string arrayToString(object[] objList, MsStrFuncObj strFunc = null)
    {
        string result = string.Empty;
        string temp;
        // objList must not be null because its Length is read. Null entries print as "null", and
        // strFunc, when given, replaces ToString for the other entries; items are joined by " ,",
        // so {1, null} gives "1 ,null" and an empty array gives an empty string.
        int l = objList.Length;
        for (int i = 0; i < l; i++)
        {
            if (objList[i] == null)
            {
                temp = "null";
            }
            else if (strFunc != null)
            {
                temp = strFunc(objList[i]);
            }
            else
            {
                temp = objList[i].ToString();
            }

            if (i == 0)
            {
                result += temp;
            }
            else
            {
                result =  result + " ," + temp;
            }
        }
        return result;
    }


    /// <summary>
    /// 切分格式为str=i1|i2的整形数组
    /// </summary>
    public static void splitIntValue(string str, out int val1, out int val2)
    {
        // Uses '|' as the separator, so "3|7" gives 3 and 7.
        splitIntValue(str, '|', out val1, out val2);
    }

    /// <summary>
    /// 切分格式为str=i1|i2的整形字符串
    /// </summary>
    public static void splitIntValue(string str, char chrSplit, out int val1, out int val2)
    {
        if (string.IsNullOrEmpty(str))
        {
            val1 = val2 = 0;
            return;
        }
        // Only the first two parts are read and extra parts are ignored. TryParse leaves 0 for a
        // part that is not an integer, so "5|x" gives 5 and 0; a null or empty string gives 0 for
        // both.
        string[] strArray = str.Split(chrSplit);
        int.TryParse(strArray[0], out val1);

        if (strArray.Length > 1)
        {
            int.TryParse(strArray[1], out val2);
        }
        else
        {
            val2 = 0;
        }
    }


     /// <summary>
     /// 切割指定字符串
     /// </summary>
     /// <param name="str">String.</param>
     /// <param name="chrSplit">Chr split.</param>
     /// <param name="val1">Val1.</param>
     /// <param name="val2">Val2.</param>
     /// <param name="val3">Val3.</param>
    public static void splitIntValue(string str, char chrSplit, out int val1, out int val2, out int val3)
    {
        if (string.IsNullOrEmpty(str))
        {
            val3 = val1 = val2 = 0;
            return;
        }
        // Same rules as the two-value overload, with a third part: "1|2" split on '|' gives 1, 2
        // and 0.
        string[] strArray = str.Split(chrSplit);
        int.TryParse(strArray[0], out val1);

        if (strArray.Length > 1)
        {
            int.TryParse(strArray[1], out val2);
        }
        else
        {
            val2 = 0;
        }

        if (strArray.Length > 2)
        {
            int.TryParse(strArray[2], out val3);
        }
        else
        {
            val3 = 0;
        }
    }

    /// <summary>
    /// Finds the next slot boundary after the current time, with slots timeSlice seconds long and
    /// aligned to timeStart within a day; seconds of the clock are ignored. With timeStart 1800,
    /// timeSlice 3600 and the time 10:15, nowTime is 36900, bTime is 1800, currentSlice is
    /// floor(35100 / 3600) = 9, and nextTime is 1800 + 10 * 3600 = 37800 (10:30), so nextDay is
    /// false.
    /// </summary>
    public static void cacuTime(int timeStart, int timeSlice, out int nextTime, out bool nextDay)
    {
        DateTime time = DateTime.Now;
        int nowTime = time.Hour * 3600 + time.Minute * 60;
        int dayTime = 3600 * 24;
        // A zero slice is treated as 1 second so that the division and the modulo never divide by
        // zero.
        timeSlice = (timeSlice == 0) ? 1 : timeSlice;
        int bTime = timeStart % timeSlice;
        int currentSlice = (int)Math.Floor((nowTime - bTime) / (double)timeSlice);
        nextTime = bTime + (currentSlice + 1) * timeSlice;

        // A boundary at or past 86400 falls on the next day, and the modulo turns it back into
        // seconds of that day.
        nextDay = nextTime >= dayTime;
        nextTime = nextTime % dayTime;
    }


    public static MyDateTime ConvertIntDatetime(double utc)  
    {  
        // Adds eight hours (28800 s) to the timestamp, truncated to int, before MyDateTime splits
        // it into calendar fields counted from 1970.
        MyDateTime t = new MyDateTime((int)utc + 8 * 60 * 60);
        return t;  
    }

    public static string GetStringDateTimeDes(double utc)
    {
        MyDateTime dt = ConvertIntDatetime(utc);
        DateTime now = DateTime.Now;
        // Picks a label by comparing with DateTime.Now one field at a time. If the day of month
        // matches, the hour difference chooses the minute or the hour label. Otherwise a matching
        // month, then a matching year, chooses the next label, and anything else gets the year
        // label. The number in each label is fixed at 1.
        if (now.Day == dt.Day)
        {
            if (now.Hour - dt._hour < 1)
            {
                return "1分钟前";
            }
            else 
            {
                return "1小时前";
            }
        }
        if (now.Month == dt.Month)
        {
            return "1天前";
        }
        if (now.Year == dt.Year)
        {
            return "1个月前";
        }
        return "1年前";
    }

    public static string GetStringDateTime(double utc)
    {
        MyDateTime dt = ConvertIntDatetime(utc);
        // Year, month and day are joined with '-', and month and day are not zero-padded.
        return dt.Year + "-" + dt.Month + "-" + dt.Day;
    }

    /// <summary>
    /// 是否有固定的扩展状态
    /// </summary>
    /// <param name="stat">Stat.</param>
    /// <param name="status">Status.</param>
    public static bool IsExStatus(short stat, uint status)
    {
        // status is a 1-based bit index into stat: status 3 tests bit 2, so stat 4 (binary 100)
        // returns true.
        return ((stat >> (short)(status - 1)) & 1) == 1;
    }

    public static string SecondsToString(int seconds)
    {
        string result = string.Empty;

        // Larger units appear only once reached, and after that every smaller unit is shown even
        // when zero: 90061 gives 1天1小时1分1秒, 120 gives 2分0秒 and 59 gives 59秒.
        if (seconds >= 60)
        {
            int minuts = seconds / 60;
            seconds = seconds % 60;

            if (minuts >= 60)
            {
                int hour = minuts / 60;
                minuts = minuts % 60;

                if (hour >= 24)
                {
                    int day = hour / 24;
                    hour = hour % 24;

                    return
                        day + "天" +
                        hour + "小时" +
                        minuts + "分" +
                        seconds + "秒";

                }
                else
                {
                    return
                        hour + "小时" +
                        minuts + "分" +
                        seconds + "秒";
                }
            }
            else
            {
                return
                    minuts + "分" +
                    seconds + "秒";
            }
        }
        else
        {
            return seconds + "秒";
        }
    }

    public static void resetToLogin()
    {
        net_manager.getInstance().close();
    }
    public static void destoryGameObject(GameObject go)
    {
        if (go != null)
        {
            UnityEngine.Object.Destroy(go);
        }
    }
    public static int GetDayOfWeek()
    {
        // The DayOfWeek enum counts from Sunday = 0 to Saturday = 6.
        return Convert.ToInt32(DateTime.Now.DayOfWeek);
    }

    /// <summary>
    /// 替换#,/n字符串
    /// </summary>
    /// <param name="str">String.</param>
    public static void replaceLineCode(ref string str)
    {
        // The two-character sequence backslash-n first becomes '#', and then every '#' becomes a
        // real newline, so a '#' already in the text also turns into a line break.
        str = str.Replace("\\n", "#"); 
        str = str.Replace('#', '\n'); 
    }

    public static string getRandomCode()
    {
        DateTime time = DateTime.Now;
        // ToFileTime gives the current time as a large tick count. Three digits from the integer
        // Random.Range overload are appended, 000 to 998 because its upper bound is exclusive.
        string md5Code = time.ToFileTime().ToString();

        string randomCode = string.Format("{0:000}", UnityEngine.Random.Range(0, 999));
        return md5Code + randomCode;
    }

    public static string convert2Md5(string str)
    {
        byte[] Instr = System.Text.Encoding.UTF8.GetBytes(str);
        MD5 inMD5 = MD5.Create();
        byte[] outMD5 = inMD5.ComputeHash(Instr);
        // Returns the 16-byte digest as Base64 (24 characters), while encodeMd5 returns the same
        // digest as hex.
        return Convert.ToBase64String(outMD5);
    }

    public static string encodeMd5(string str)
    {
        byte[] instr = System.Text.Encoding.UTF8.GetBytes(str);
        MD5 inMD5 = MD5.Create();
        byte[] outMD5 = inMD5.ComputeHash(instr);

        StringBuilder sb = new StringBuilder();
        // A 16-byte digest gives 32 uppercase hex characters.
        for (int i = 0, l = outMD5.Length; i < l; i++)
        {
            //每个字节转换为两位大写十六进制
            sb.Append(outMD5[i].ToString("X2"));
        }
        return sb.ToString();

    }


    /// <summary>
    /// convert string to base64 string
    /// </summary>
    /// <returns>The base64.</returns>
    /// <param name="str">String.</param>
    public static string convert2Base64(string str)
    {
        byte[] instr= System.Text.Encoding.UTF8.GetBytes(str);

        return System.Convert.ToBase64String(instr);
    }

    /// <summary>
    /// decode Base64 string  to string.
    /// </summary>
    /// <returns>The base64.</returns>
    /// <param name="str">String.</param>
    public static string decodeBase64(string str)
    {
        // Throws FormatException if str is not valid Base64. The bytes are read back as UTF-8,
        // which undoes convert2Base64.
        byte[] instr= System.Convert.FromBase64String(str);
        
        return System.Text.Encoding.UTF8.GetString(instr);
    }


    public static Dictionary<string, string>  parserReceipt(string data)
    {
        Dictionary<string, string> dataDic = new Dictionary<string, string>();

        // Splitting on double quotes puts keys at indices 1, 5, 9 and so on, with each value two
        // places later, so {"a":"b","c":"d"} gives a→b and c→d. This works only when every key and
        // value is a quoted string with no quote inside, and a repeated key makes Dictionary.Add
        // throw.
        string[] strArray = data.Split('\"');
        for (int i = 1, l = strArray.Length; i + 3 < l; i += 4) {
            dataDic.Add(strArray[i], strArray[i + 2]);
        }
        return dataDic;
    }

	/// <summary>
	/// 对一个uint编码,最高位变最低位
	/// </summary>
	public static uint encodeUInt(uint val)
	{
		uint result;
		// Rotates right by one bit, moving the lowest bit to bit 31, so 3 becomes 0x80000001;
		// decodeUInt rotates left to undo it.
		uint t = val & 0x1;
		result = val >> 1;
		result |= (t << 31);
		return result;
	}
	
	public static int encodeInt(int val)
	{
		// In the default unchecked context the cast to uint keeps the bit pattern, so negative
		// ints rotate the same way.
		return (int)encodeUInt((uint)val);
	}
	
	/// <summary>
	/// 对一个int解码,最低位变最高位
	/// </summary>
	public static uint decodeUInt(uint val)
	{
		uint result;
		// Moves bit 31 down to bit 0 and shifts the rest left, so 0x80000001 goes back to 3.
		uint t = val & 0x80000000;
		t = (uint.MaxValue & t) >> 31;
		result = val << 1;
		result |= t;
		return result;
	}
	
	public static int decodeInt(int val)
	{
		return (int)decodeUInt((uint)val);
	}

	
	public static int[] encodeIntArray(int[] vals)
	{
		// A null array returns null. Otherwise a new array is filled and the input is left
		// unchanged.
		if (vals == null)
		{
			return null;
		}
		
		int[] result = new int[vals.Length]; 
		
		for (int i = 0, l = vals.Length; i < l; i++)
		{
			result[i] = encodeInt(vals[i]);
		}
		
		return result; 
	}
	
	public static int[] decodeIntArray(int[] vals)
	{
		if (vals == null)
		{
			return null;
		}
		
		int[] result = new int[vals.Length]; 
		
		for (int i = 0, l = vals.Length; i < l; i++)
		{
			result[i] = decodeInt(vals[i]);
		}
		
		return result;
	}

    /// <summary>
    /// 对一个float编码
    /// </summary>
    public static float encodeFloat(float val)
    {
        float result = 0;
        // Rotates the float's raw 32-bit pattern rather than its numeric value, and decodeFloat
        // reverses it. The encoded float is not meaningful as a number.
        byte[] buffer = System.BitConverter.GetBytes(val);
        uint intValue = System.BitConverter.ToUInt32(buffer, 0);
        intValue = encodeUInt(intValue);
        buffer = System.BitConverter.GetBytes(intValue);
        result = System.BitConverter.ToSingle(buffer, 0);

        return result;
    }

    /// <summary>
	/// 对一个float解码
	/// </summary>
	public static float decodeFloat(float val)
    {
        float result = 0;
        byte[] buffer = System.BitConverter.GetBytes(val);
        uint intValue = System.BitConverter.ToUInt32(buffer, 0);
        intValue = decodeUInt(intValue);

        buffer = System.BitConverter.GetBytes(intValue);
        result = System.BitConverter.ToSingle(buffer, 0);

        return result;
    }

    /// <summary>
	/// 根据dst的参数来设置src的参数
	/// </summary>
	public static void setTransPositionWithTrans(Transform src, Transform dst, Camera cam)
	{
		if (src == null || dst == null || cam == null)
		{
			return;
		}
		
		// Projects dst's world position to the screen and back through the same camera, then
		// places src at the result.
		Vector3 p = dst.position;
		p = cam.WorldToScreenPoint(p);
		p = cam.ScreenToWorldPoint(p);
		
		src.position = p;
	}


    public static List<T> RandomSortList<T>(List<T> ListT)
    {
        // Inserts each item at a random index from 0 to the current count, building a shuffled new
        // list and leaving ListT unchanged.
        System.Random random = new System.Random();
        List<T> newList = new List<T>();
        foreach (T item in ListT)
            newList.Insert(random.Next(newList.Count + 1), item);
        return newList;
    }

    /// <summary>
    /// 将输入的输入列表值打散,  生成一个新的随机列表
    /// </summary>
    /// <returns>The random list.</returns>
    /// <param name="inputList">Input list.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static List<T> GetRandomList<T>(List<T> inputList)
    {
        // Works on a copy, so inputList is not changed. Remove deletes the first element equal to
        // the picked one, so with duplicates a different but equal entry may go; the result still
        // holds the same values.
        T[] tempList = new T[inputList.Count];
        inputList.CopyTo(tempList);
        List<T> allList = new List<T>();
        allList.AddRange(tempList);

        List<T> destList = new List<T>();
        System.Random seed = new System.Random(System.DateTime.Now.Millisecond);
        while (allList.Count > 0)
        {
            int index = seed.Next(0, allList.Count);
            T p = allList[index];
            allList.Remove(p);
            destList.Add(p);
        }

        return destList;
    }

    public static IEnumerator LoadWWWText(string url, MsFuncObj p_loadcallback)
    {
        WWW www  = new WWW(url);
        // Must run as a coroutine: yielding the WWW resumes after the download ends. Dispose runs
        // whether or not there was an error.
        yield return www;
        // The callback runs only on success. On error the failure is logged and the caller is
        // never notified.
        if (string.IsNullOrEmpty(www.error))
        {

            if (p_loadcallback != null)
            {
                p_loadcallback(www.text);

            }

        }
        else
        {
            Debug.Log(www.error);
        }
        www.Dispose();
    }

    public static IEnumerator LoadWWWTexture(string url, MsFuncObj p_loadcallback)
    {
        WWW www  = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            if (p_loadcallback != null)
            {
                p_loadcallback(www.texture);
            }
        }
        else
        {
            Debug.Log(www.error);
        }
        www.Dispose();
    }

    public static Vector3[]  GetBezierPath(Vector3 p_Start, float p_xoff,float p_yoff, Vector3 p_end)
    {
        Vector3[] bezierPath = null;
        // Both inner control points start from p_Start shifted by the offsets; the second lies 100
        // units further along x, and both have z fixed at 1.
        Vector3 start2 = new Vector3(p_Start.x + p_xoff, p_Start.y + p_yoff, 1);
        Vector3 start3 = new Vector3(p_Start.x + p_xoff + 100, p_Start.y + p_yoff, 1);
        Bezier bez = new Bezier(p_Start, start2, start3, p_end);
        int count = 10;
        bezierPath = new Vector3[count];
        // Samples t = 0.1, 0.2 … 1.0, so the ten points leave out t = 0.
        for (int i = 1; i <= count; i++)
        {
            bezierPath[i - 1] = bez.GetPointAtTime(i / (float)count);
        }

        return bezierPath;
        
    }
}

/// <summary>
/// Splits a count of seconds into year, month, day, hour, minute and second by subtracting whole
/// years from 1970 onward and then whole months, using the Gregorian leap-year rule.
/// </summary>
public class MyDateTime{
    public int _year;
    public int _month;
    public int _day;
    public int _hour;
    public int _minute;
    public int _seconds;
    public MyDateTime(int seconds)
    {
        int minute = 0;
        int hour = 0;
        // day is 1-based. For example, 2682000 s gives day 32 at hour 1; 1970 is not subtracted,
        // January's 31 days are, and that leaves month 2, day 1.
        int day = 1;
        if (seconds >= 60)
        {
            minute = seconds / 60;
            seconds = seconds % 60;
            
            if (minute >= 60)
            {
                hour = minute / 60;
                minute = minute % 60;
                
                if (hour >= 24)
                {
                    day = hour / 24 + 1;
                    hour = hour % 24;
                    
                }
            }
        }
        
        _year = 1970;
        for (int i = 1970; i < 9999; i++)
        {
            int d = GetDayByYear(i);
            // A year is subtracted only while days remain beyond it, so day ends between 1 and the
            // length of _year.
            if (day - d > 0)
            {
                day -= d;
            }
            else 
            {
                _year = i;
                break;
            }
        }
        
        for (int i = 1; i < 13; i++) 
        {

            int d = GetMonthDayByYear(_year, i);
            if (day - d > 0)
            {
                day -= d;
            }
            else
            {
                _month = i;
                break;
            }
        }
        _day = day;
        _hour = hour;
        _minute = minute;
        _seconds = seconds;
    }
    
    public int Year
    {
        get
        {
            return _year;
        }
    }
    
    public int Month
    {
        get
        {
            return _month;
        }
    }
    
    public int Day
    {
        get
        {
            return _day;
        }      
    }
    
    public static int GetMonthDayByYear(int year, int month)
    {
        int day = 0;
        switch (month)
        {
        case 1:
            day = 31;
            break;
        case 2:
            day = 28;
            break;
        case 3:
            day = 31;
            break;
        case 4:
            day = 30;
            break;
        case 5:
            day = 31;
            break;
        case 6:
            day = 30;
            break;
        case 7:
            day = 31;
            break;
        case 8:
            day = 31;
            break;
        case 9:
            day = 30;
            break;
        case 10:
            day = 31;
            break;
        case 11:
            day = 30;
            break;
        case 12:
            day = 31;
            break;
        }
        
        // Years divisible by 4 but not by 100, or divisible by 400, add a day to February only. A
        // month outside 1 to 12 returns 0.
        if (year % 4 == 0)
        {
            if (year % 100 == 0)
            {
                if (year % 400 == 0)
                {
                    if (month == 2)
                    {
                        day += 1;
                    }
                }
            }
            else
            {
                if (month == 2)
                {
                    day += 1;
                }
            }
        }
        return day;
    }
    
    private int GetDayByYear(int year)
    {
        int day = 365;
        if (year % 4 == 0)
        {
            if (year % 100 == 0)
            {
                if (year % 400 == 0)
                {
                    day += 1;
                }
            }
            else
            {
                day += 1;
            }
        }
        return day;
    }
}
