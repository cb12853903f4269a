/*
 * Builds a row of digit GameObjects for a non-negative integer, one instance per decimal digit,
 * laid out left to right along x from a start position. The constructor that takes a base path
 * prepares ten Resources paths, one per digit, for the two overloads that load by path. The
 * overloads that take a numObjs array clone numObjs[d] for digit d and never read those paths.
 * Every overload splits the number into digits through the shared temps and tempId fields, so
 * calls on one instance must not overlap.
 */
using UnityEngine;

public class CreateNum
{
    /// <summary>
    /// Resource path for each digit, indexed by digit value 0 to 9; only the path-based overloads
    /// read it.
    /// </summary>
    private string[] numStr;//数字 字符串
    /// <summary>
    /// Ten slots hold every digit of a non-negative int, since its largest value has ten digits; it
    /// is filled least significant digit first.
    /// </summary>
    private int[] temps;//创建数组时  存储 数字的数组
    /// <summary>
    /// After splitting, holds the digit count, which is also the length of the returned array.
    /// </summary>
    private int tempId;//创建数组时  temps[] 数组下标 id
    //创建 CreateNum 对象 并初始化构造函数
    public CreateNum(string basePath)
    {
        temps = new int[10];//初始化数组

        numStr = new string[10];
        // Each path is the base path with the digit's English name appended, and Resources.Load
        // later receives it unchanged.
        numStr[0] = basePath + "Zero";
        numStr[1] = basePath + "One";
        numStr[2] = basePath + "Two";
        numStr[3] = basePath + "Three";
        numStr[4] = basePath + "Four";
        numStr[5] = basePath + "Five";
        numStr[6] = basePath + "Six";
        numStr[7] = basePath + "Seven";
        numStr[8] = basePath + "Eight";
        numStr[9] = basePath + "Nine";
    }
    //创建 CreateNum 对象 无参构造函数
    public CreateNum()
    {
        temps = new int[10];//初始化数组
    }
    //获取 创建数字 的游戏对象 数组
    /// <summary>
    /// 不指定 数组，传入数字加载预设，不设置 左右是否居中，需要更改代码处理
    /// </summary>
    /// <param name="num"></param>
    /// <param name="pos"></param>
    /// <param name="scale"></param>
    /// <param name="numDistance"></param>
    /// <param name="parent"></param>
    /// <returns></returns>
    public GameObject[] GetNumCreateObj(int num,Vector3 pos,Vector3 scale,float numDistance,GameObject parent)
    {
        // Zero needs its own branch because the digit loop below stops as soon as the value
        // reaches 0 and would create nothing.
        if (num == 0)
        {
            GameObject[] obj = new GameObject[1];
            obj[0] = (GameObject)GameObject.Instantiate(Resources.Load(numStr[0]));
            obj[0].transform.position = pos;
            obj[0].transform.localScale = scale;
            if (parent != null)
            {
                obj[0].transform.parent = parent.transform;
            }
            return obj;
        }

        //需要转换的数据
        int numData = num;
        // Reset on every call because the field still holds the previous call's count.
        tempId = 0;

        // Repeated mod 10 and divide by 10 peels digits off from the right, so for 305 temps
        // becomes 5, 0, 3 and tempId ends at 3. A negative num skips this loop, leaving tempId 0
        // and returning an empty array.
        while (numData > 0)
        {
            int n = numData % 10;//获取数字个，十，百，千中具体是哪位数字
            temps[tempId] = n;
            tempId++;
            numData = numData / 10;
        }

        GameObject[] numObj = new GameObject[tempId];

        // numObj[i] holds digit temps[i], so the returned array is ordered ones digit first, while
        // tempPosId reverses that order for placement. For 305 with numDistance 2, "3" (i=2) sits
        // at pos, "0" at pos+2 and "5" at pos+4 on x.
        for (int i = tempId-1; i >= 0; i--)
        {
            numObj[i] = (GameObject)GameObject.Instantiate(Resources.Load(numStr[temps[i]]));//创建数字
            int tempPosId = tempId-1-i;
            numObj[i].transform.position = pos + new Vector3(tempPosId * numDistance, 0, 0);
            numObj[i].transform.localScale = scale;
            // Parenting comes after positioning; assigning Transform.parent keeps the world
            // position, so each digit stays where it was placed.
            if (parent != null)
            {
                numObj[i].transform.parent = parent.transform;
            }
        }

        return numObj;   
    }
    /// <summary>
    /// 不传入 数组 设置左右居中
    /// </summary>
    /// <param name="num"></param>
    /// <param name="pos"></param>
    /// <param name="scale"></param>
    /// <param name="numDistance"></param>
    /// <param name="parent"></param>
    /// <param name="isCentre"></param>
    /// <returns></returns>
    public GameObject[] GetNumCreateObj(int num, Vector3 pos, Vector3 scale, float numDistance, GameObject parent,bool isCentre)
    {
        // Centring applies only to numbers with two or more digits; for a single digit the
        // centring offset would be zero anyway.
        bool isTen = false;//true时是10或者以上，否者是1-9
        if (num >= 10)
        {
            isTen = true;
        }
        if (num == 0)
        {
            GameObject[] obj = new GameObject[1];
            obj[0] = (GameObject)GameObject.Instantiate(Resources.Load(numStr[0]));
            obj[0].transform.position = pos;
            obj[0].transform.localScale = scale;
            if (parent != null)
            {
                obj[0].transform.parent = parent.transform;
            }
            return obj;
        }

        //需要转换的数据
        int numData = num;
        tempId = 0;

        while (numData > 0)
        {
            int n = numData % 10;//获取数字个，十，百，千中具体是哪位数字
            temps[tempId] = n;
            tempId++;
            numData = numData / 10;
        }

        GameObject[] numObj = new GameObject[tempId];

        for (int i = tempId - 1; i >= 0; i--)
        {
            numObj[i] = (GameObject)GameObject.Instantiate(Resources.Load(numStr[temps[i]]));//创建数字

            int tempPosId = tempId - 1 - i;

            // Everything shifts left by half the row's width. For 42 with numDistance 1, "4" lands
            // at x-0.5 and "2" at x+0.5, centred on pos.
            if (isCentre && isTen)
            {
                //左右居中
                numObj[i].transform.position = pos + new Vector3(tempPosId * numDistance - (tempId - 1) * numDistance / 2, 0, 0);
            }
            else
            {
                // Without centring, or for a single digit, the row starts at pos and grows to the
                // right, as in the first overload.
                numObj[i].transform.position = pos + new Vector3(tempPosId * numDistance, 0, 0);
            }
            numObj[i].transform.localScale = scale;
            if (parent != null)
            {
                numObj[i].transform.parent = parent.transform;
            }
        }

        return numObj;
    }
    /// <summary>
    /// 需要传入 数组 指定数组生成数字
    /// </summary>
    /// <param name="num"></param>
    /// <param name="pos"></param>
    /// <param name="scale"></param>
    /// <param name="numDistance"></param>
    /// <param name="parent"></param>
    /// <param name="numObjs"></param>
    /// <returns></returns>
    public GameObject[] GetNumCreateObj(int num, Vector3 pos, Vector3 scale, float numDistance, GameObject parent,GameObject [] numObjs)
    {
        if (num == 0)
        {
            GameObject[] obj = new GameObject[1];
            // numObjs is indexed by digit value, so it needs ten entries with zero at index 0;
            // entries are cloned, not loaded.
            obj[0] = (GameObject)GameObject.Instantiate(numObjs[0]);
            obj[0].transform.position = pos;
            obj[0].transform.localScale = scale;
            if (parent != null)
            {
                obj[0].transform.parent = parent.transform;
            }
            return obj;
        }

        //需要转换的数据
        int numData = num;
        tempId = 0;

        while (numData > 0)
        {
            int n = numData % 10;//获取数字个，十，百，千中具体是哪位数字
            temps[tempId] = n;
            tempId++;
            numData = numData / 10;
        }

        GameObject[] numObj = new GameObject[tempId];

        for (int i = tempId - 1; i >= 0; i--)
        {
            numObj[i] = (GameObject)GameObject.Instantiate(numObjs[temps[i]]);//创建数字
            int tempPosId = tempId - 1 - i;
            numObj[i].transform.position = pos + new Vector3(tempPosId * numDistance, 0, 0);
            numObj[i].transform.localScale = scale;
            if (parent != null)
            {
                numObj[i].transform.parent = parent.transform;
            }
        }

        return numObj;
    }
    /// <summary>
    /// 需要传入 数组 指定数组生成数字
    /// </summary>
    /// <param name="num"></param>
    /// <param name="pos"></param>
    /// <param name="scale"></param>
    /// <param name="numDistance"></param>
    /// <param name="parent"></param>
    /// <param name="numObjs"></param>
    /// <returns></returns>
    public GameObject[] GetNumCreateObj(int num, Vector3 pos, Vector3 scale, float numDistance, GameObject parent, GameObject[] numObjs, bool isCentre)
    {
        bool isTen = false;//true时是10或者以上，否者是1-9
        if (num >= 10)
        {
            isTen = true;
        }
        if (num == 0)
        {
            GameObject[] obj = new GameObject[1];
            obj[0] = (GameObject)GameObject.Instantiate(numObjs[0]);
            obj[0].transform.position = pos;
            obj[0].transform.localScale = scale;
            if (parent != null)
            {
                obj[0].transform.parent = parent.transform;
            }
            return obj;
        }

        //需要转换的数据
        int numData = num;
        tempId = 0;

        while (numData > 0)
        {
            int n = numData % 10;//获取数字个，十，百，千中具体是哪位数字
            temps[tempId] = n;
            tempId++;
            numData = numData / 10;
        }

        GameObject[] numObj = new GameObject[tempId];

        for (int i = tempId - 1; i >= 0; i--)
        {
            numObj[i] = (GameObject)GameObject.Instantiate(numObjs[temps[i]]);//创建数字
            int tempPosId = tempId - 1 - i;
            // Uses the same centring as the path-based overload. For 123 with numDistance 2, the
            // offset is (3-1)*2/2 = 2, so the digits land at pos-2, pos and pos+2.
            if (isCentre && isTen)
            {
                //左右居中
                numObj[i].transform.position = pos + new Vector3(tempPosId * numDistance - (tempId - 1) * numDistance / 2, 0, 0);
            }
            else
            {
                numObj[i].transform.position = pos + new Vector3(tempPosId * numDistance, 0, 0);
            }
            numObj[i].transform.localScale = scale;
            if (parent != null)
            {
                numObj[i].transform.parent = parent.transform;
            }
        }

        return numObj;
    }
}
