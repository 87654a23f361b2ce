/*
 * Every 5 seconds after a 3-second delay, while the static ifsay flag is true, picks a random hint
 * line and hands it to Ui.aide_say. On about two ticks in three the text is one of 17 fixed lines;
 * otherwise an empty string is passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class command : MonoBehaviour
{
    /// <summary>
    /// Static, so one flag is shared by every instance; setting it false skips hints but the
    /// repeating call keeps firing.
    /// </summary>
    public static bool ifsay = true;//提示信息

    private void Start()
    {
        // The method is found by its name string, so renaming change_say stops the timer without a
        // compile error.
        InvokeRepeating("change_say", 3f, 5f);
    }

    void Update()
    {
    
    }

    private void change_say()
    {
        if (ifsay == true)
        {
            string say = string.Empty;//对话
                                      //给say赋值，R:提示的频率。暂定66%
            int probability = Random.Range(0, 3);
            print(probability);
            if (probability != 0)
            {
                command_say(ref say);
                Ui.aide_say(say);
            }
            else
            {
                Ui.aide_say(say);
            }
        }
    }

    void command_say(ref string _say)
    {
        int R;
        // Yields 1 to 17, so every case below can be reached and none leaves the passed string
        // unchanged.
        R = Random.Range(1, 18);
        switch (R)
        {
            case 1:
                _say = "术士等级的提升可以加快灵收集的速度。";
                break;
            case 2:
                _say = "可直接使用手指对恶灵进行攻击。";
                break;
            case 3:
                _say = "捡取漂流瓶的话会有意外的收获。";
                break;
            case 4:
                _say = "所有的灵都在按照设定的术式运行中。";
                break;
            case 5:
                _say = "初级术士，白·羽参上！";
                break;
            case 6:
                _say = "这座城市一直下着雨呢。";
                break;
            case 7:
                _say = "如果明天是晴天，你想约谁去看电影？";
                break;
            case 8:
                _say = "术士等级的提升可以提升攻击力。";
                break;
            case 9:
                _say = "如果向晴天娃娃祈祷，明天的雨会停下来吗？";
                break;
            case 10:
                _say = "提升区域的等级，灵可以获得更多的匿。";
                break;
            case 11:
                _say = "和小颖是好朋友，但也是对手。";
                break;
            case 12:
                _say = "白家是术士家族的名门，但我们家是分支。";
                break;
            case 13:
                _say = "术士联盟是由16个大术士家族组建的。";
                break;
            case 14:
                _say = "灵有善灵与恶灵之分，但过于强大的灵无法被驾驭。";
                break;
            case 15:
                _say = "在这个满是虚假的世界里，你看得清什么是真实吗？";
                break;
            case 16:
                _say = "灵在等级到达35级之后，有一次进化的机会。";
                break;
            case 17:
                _say = "中级术士考核加油，白·羽！";
                break;
        }
    }
}
