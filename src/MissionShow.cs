/*
 * Builds the text for each mission goal, in English when StaticInfo.isEnglishEdition is set and in
 * Chinese otherwise. Methods that take a count embed it in the text, so CollectMoney(30) gives
 * "Coins * 30" in English.
 */
using UnityEngine;

public class MissionShow
{
    /// <summary>
    /// The English edition returns one finish text for every id. In Chinese, ids 1 to 8 each name a
    /// hazard to survive, while 0 and any other id fall back to reaching the finish.
    /// </summary>
    public static string GetToFinish(int id)
    {
        //启用英文
        if (StaticInfo.isEnglishEdition)
        {
            return "Finish the track";
        }

        if (id == 0)
        {
            return "到达终点";
        }
        if (id == 1)
        {
            return "摆脱龙卷风";
        }
        if (id == 2)
        {
            return "鲨口脱险";
        }
        if (id == 3)
        {
            return "摆脱沙尘暴";
        }
        if (id == 4)
        {
            return "躲避陨石";
        }
        if (id == 5)
        {
            return "躲避冲浪板";
        }
        if (id == 6)
        {
            return "小心地陷";
        }
        if (id == 7)
        {
            return "躲避建筑塌陷";
        }
        if (id == 8)
        {
            return "UFO攻击下存活";
        }
        return "到达终点";
    }

    public static string FullHpFinish()
    {
        //启用英文
        if (StaticInfo.isEnglishEdition)
        {
            return "HP stay full";
        }
        return "保持满血";
    }

    public static string CollectMoney(int count)
    {
        //启用英文
        if (StaticInfo.isEnglishEdition)
        {
            return "Coins * " + count.ToString();
        }
        return "收集" + count.ToString() + "个金币";
    }

    public static string CollectBigMoney(int count)
    {
        //启用英文
        if (StaticInfo.isEnglishEdition)
        {
            return "Super coins * " + count.ToString();
        }
        return "收集" + count.ToString() + "个大金币";
    }

    public static string NitrogenSpeed(int count)
    {
        //启用英文
        if (StaticInfo.isEnglishEdition)
        {
            return "Gas * " + count.ToString();
        }
        return "氮气加速达到" + count.ToString() + "档";
    }

    public static string UseFlyCount(int count)
    {
        //启用英文
        if (StaticInfo.isEnglishEdition)
        {
            return "Fly *" + count.ToString();
        }
        return "使用飞天喷射" + count.ToString() + "次";
    }

    public static string UseRocketCount(int count)
    {
        //启用英文
        if (StaticInfo.isEnglishEdition)
        {
            return "Rocket(s) * " + count.ToString();
        }
        return "变身火箭" + count.ToString() + "次";
    }

    public static string DoubleJumpCount(int count)
    {
        //启用英文
        if (StaticInfo.isEnglishEdition)
        {
            return "Long Jump * " + count.ToString();
        }
        return "二段跳跃" + count.ToString() + "次";
    }

    /// <summary>
    /// These two name a character to use, spelled the same in both languages.
    /// </summary>
    public static string UseEmilyPass()
    {
        if (StaticInfo.isEnglishEdition)
        {
            return "Use Emily to pass the game";
        }
        return "使用Emily开始游戏";
    }
    public static string UseHonorPass()
    {
        if (StaticInfo.isEnglishEdition)
        {
            return "Use Honor to pass the game";
        }
        return "使用Honor开始游戏";
    }
}
