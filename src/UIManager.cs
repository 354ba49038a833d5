/*
 * Tracks open UI panels in a list used as a stack of (UIType, UIBase) pairs, rebuilt whenever the
 * active scene changes. Init finds Canvas/UIRoot, clears the stack and adds the panels already
 * present under it. CreateUI then either reuses an inactive panel of the same name or instantiates
 * its prefab, and pushes it. Lookups scan the list from the bottom, while PeekUi and PopAll work
 * from the top. A separate helper fades in a mask and calls back when done.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

//界面类型,名字与界面类名和预制体名一致
public enum UIType
{
    /// <summary>
    /// Each name must match the panel prefab and its GameObject name exactly, because CreateUI
    /// builds paths from it and CheckExistPanels parses object names back into it.
    /// </summary>
    Level00_LoadPanel,
    Level01_Panel,
    Level02_Panel,
    Level04_Panel,
    Level05_Panel,
    Level06_Panel,
    Level07_Panel,
    Level08_Panel,
    Level09_Panel,
    Level10_Panel,
    Level11_Panel,
    Level12_Panel,
    GroundPanel,
    Success_Panel,
    Fail_Panel,
    House_Panel,
    Collection_Panel,
    DrawPrizePanel,
}

[Serializable]
public class UIClass
{
    public UIType type;
    public UIBase uiBase;
}
public class UIManager : Singleton<UIManager>
{
    //简化算法，存储简单类型
    List<UIClass> m_stack = new List<UIClass>();

    private Transform panelRoot;


    void Awake()
    {

        // The handler runs on every later scene switch and points panelRoot at the new scene's
        // Canvas.
        SceneManager.activeSceneChanged += (scene1, scene2) => { Init(); };
        Init();
    }

    void Init()
    {
        // A scene without a "Canvas" object makes this line throw; one without UIRoot leaves
        // panelRoot null, and CheckExistPanels then does nothing.
        GameObject _main_canvas = GameObject.Find("Canvas");
        panelRoot = _main_canvas.transform.Find("UIRoot");

        //加载新界面前将之前放入栈中的界面全部清除
        ClearStack();
        CheckExistPanels();
    }

    #region 栈结构管理UI

    //创建界面
    public UIClass CreateUI(UIType _type)
    {
        //该界面首先检查栈里是否存在(不重复创建)
        if (Check(_type))
        {
            // Only one panel of each type is kept on the stack; a repeat request returns null
            // rather than the existing entry.
            return null;
        }

        //获取界面名字和预制体
        string panelName = _type.ToString();


        //创建Panel(1.声明Transform 2.查找存在的子物体 3.声明已有UIBase,用于再激活时传值）
        //transform
        Transform _find_exist_transform = panelRoot.transform.Find(panelName);
        //uiBase
        UIBase _exist_uibase = null != _find_exist_transform ? _find_exist_transform.GetComponent<UIBase>() : null;

        //判断再激活是成功
        bool _success_reactive = false;
        //有父子物体且为反激活状态则
        if (_exist_uibase != null && !CheckPanel(_exist_uibase))
        {
            //再激活
            print(1);
            // Reactivation is tried only for an object under UIRoot that is not on the stack; if
            // ReActive returns false, a new copy is built below.
            _success_reactive = _exist_uibase.ReActive();
        }
 
        //无已有子物体则构造
        if (!_success_reactive)
        {
            // The prefab path is "Prefabs/UIPanel/" plus the enum name, for example
            // Prefabs/UIPanel/House_Panel.
            GameObject _go_panel = GameObject.Instantiate(Util.GetGameObjectByPath("Prefabs/UIPanel/" + panelName), panelRoot);
            _go_panel.transform.SetParent(panelRoot);
            _go_panel.transform.localPosition = Vector3.zero;
            _exist_uibase = _go_panel.GetComponent<UIBase>();
        }

        //Create新类传递UIBase,放入栈中
        UIClass uiClass = new UIClass();
        uiClass.uiBase = _exist_uibase;
        uiClass.type = _type;

        //将类放入栈中
        m_stack.Add(uiClass);
        return uiClass;

    }

    //根据UIType获取界面
    public UIClass GetPanelByType(UIType panelType)
    {
        //private索引
        int _end_index = m_stack.Count;
        if (_end_index > 0)
        {
            for (int i = 0; i < _end_index; i++)
            {
                // Returns the lowest matching entry, or null when nothing matches or the stack is
                // empty.
                if (m_stack[i].type == panelType)
                {
                    return m_stack[i];
                }
            }
            return null;
        }
        return null;
    }

    //检查是否已经存在需要关闭的页面
    public bool Check(UIType type)
    {
        if (m_stack.Count > 0)
        {
            foreach (var item in m_stack)
            {
                if (item.type == type)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //检查栈sid是否存在界面
    public bool CheckPanel(UIBase uiBase)
    {
        //private索引
        int _end_index = m_stack.Count;
        if (_end_index > 0)
        {
            for (int i = 0; i < _end_index; i++)
            {
                if (m_stack[i].uiBase == uiBase)
                {
                    return true;
                }
            }
            return false;
        }
        return false;
    }

    //移除UI页面isDestroy决定是否销毁该页面
    public void RemoveStackPanel(UIBase uiBase, bool isDestroy = true)
    {
        // Removes only the first entry holding this UIBase; with isDestroy true, the panel is
        // destroyed even if it was not on the stack.
        for (int i = m_stack.Count, j = 0; j < i; j++)
        {
            UIClass _item = m_stack[j];
            if (_item.uiBase == uiBase)
            {
                m_stack.Remove(_item);
                break;
            }
        }
        if (isDestroy)
        {
            uiBase.DestroyThis();
        }
    }

    //pop出栈顶元素,被弹出的界面一般类型（keepPaneType)
    public void PopAll(List<UIType> keepPanelType = null)
    {
        // Walking from the top down keeps the lower indices valid while entries are removed, and
        // closes panels in reverse opening order. With keepPanelType null, every panel is popped;
        // otherwise the listed types stay on the stack.
        for (int i = m_stack.Count - 1; i >= 0; i--)
        {
            //还可以直接m_stack[i]
            UIClass _class = m_stack[i];
            //判断弹出界面UIBase不为空、且不为keepPanelType时弹出界面
            if (keepPanelType == null || !keepPanelType.Contains(_class.type))
            {
                m_stack.Remove(_class);
                if (_class.uiBase.gameObject)
                {
                    _class.uiBase.DestroyThis();
                }
            }


        }
    }


    //清空栈
    void ClearStack()
    {
        m_stack.Clear();
    }

    //获取栈顶界面
    public UIClass PeekUi()
    {
        //直接访问size-1的下标
        if (m_stack.Count > 0)
        {
            return m_stack[m_stack.Count - 1];
        }
        return null;
    }

    #endregion

    #region PanelFadeMask

    //启用界面遮罩打开方式,当parent为父物体时实例在父物体下，否则实例在Canvas下成为1for子物体
    //设置淡入动画,duration设置mask持续时间
    public void AddFadeMask(Transform parent, TweenCallback CallBack, Color color, float duration = 0.8f)
    {
        GameObject obj = null;
        if (parent == null)
        {
            // With no parent, the mask is placed under the UIManager object itself.
            obj = Instantiate(Util.GetGameObjectByPath("Prefabs/mask"), Vector3.zero, Quaternion.identity, this.transform);
        }

        else
        {
            obj = Instantiate(Util.GetGameObjectByPath("Prefabs/mask"), Vector3.zero, Quaternion.identity, parent);
        }
        obj.transform.localPosition = Vector3.zero;

        Image image = obj.GetComponent<Image>();
        // The mask keeps the given colour but starts fully transparent; DOFade then raises its
        // alpha to 1 over duration seconds.
        image.color = new Color(color.r, color.g, color.b, 0);
        // When the fade ends, the mask is destroyed and CallBack is invoked with no null check, so
        // a callback must always be passed.
        image.DOFade(1, duration).onComplete = () =>
        {
            Destroy(obj);
            CallBack();
        };
    }
    #endregion


    //场景销毁时取消界面加载
    void CheckExistPanels()
    {
        if (panelRoot == null) { return; }

        //根据Canvas所有子物体不存在的包含UIBase(包括子子物体）进行界面加载
        UIBase[] _exist_UIBase = panelRoot.GetComponentsInChildren<UIBase>();
        // GetComponentsInChildren skips inactive objects by default, so inactive panels are not
        // added here; CreateUI later finds them by name and reactivates them.
        int _length = _exist_UIBase.Length;
        for (int i = 0; i < _length; i++)
        {
            // Panels already on the stack are skipped. For the rest, Enum.Parse below throws if
            // the object's name is not exactly a UIType member, such as a name with a "(Clone)"
            // suffix.
            if (!CheckPanel(_exist_UIBase[i]))
            {
                //枚举从string到type类型的转化
                UIType _top_ui_type = (UIType)Enum.Parse(typeof(UIType), _exist_UIBase[i].gameObject.name);
                UIClass _top_ui_class = new UIClass();
                //将类型存储到栈中
                _top_ui_class.type = _top_ui_type;
                _top_ui_class.uiBase = _exist_UIBase[i];
                m_stack.Add(_top_ui_class);
            }
        }
    }
}
