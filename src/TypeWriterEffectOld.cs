/*
 * Reveals a message one character at a time from Update. Elapsed time is measured with
 * realtimeSinceStartup, so the reveal continues even when Time.timeScale is zero. StartEffect
 * resets the state and starts the reveal. OnFinish, called when the end is reached or by other
 * code, shows the whole message and stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class TypeWriterEffectOld : MonoBehaviour
{
    // 需要显示的字符
    string words;
    // 是否激活
    bool isActive = false;

    // 每个字出现的速度
    float secondsPerChar = 0.05f;
    // 内部变量
    float timer = 0;

    // 挂载文本组件
    Text myText;

    // 当前字符
    int currentPos = 0;

    float latTime;

    void Awake()
    {
        myText = GetComponent<Text>();
        latTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        OnStartWriter();
    }

    public void StartEffect(string strMessage)
    {
        timer = 0;
        currentPos = 0;
        words = strMessage;
        myText.text = "";
        isActive = true;
    }

    void OnStartWriter()
    {
        if (isActive)
        {
            timer += Time.realtimeSinceStartup - latTime;
            latTime = Time.realtimeSinceStartup;
            if (timer >= (secondsPerChar))
            {
                // At most one character is added per frame, and resetting to 0 throws away any
                // leftover time, so slow frames reveal more slowly than secondsPerChar.
                timer = 0;
                currentPos++;
                // Min keeps the Substring length within the message.
                myText.text = words.Substring(0, System.Math.Min(currentPos, words.Length));
                if (currentPos >= words.Length)
                {
                    OnFinish();
                }
            }
        }
    }
    /// <summary>
    /// 文字显示完成
    /// </summary>
    public void OnFinish()
    {
        isActive = false;
        timer = 0;
        currentPos = 0;
        myText.text = words;
    }

    public bool IsFinishTypeWrite() { return !isActive; }
}
