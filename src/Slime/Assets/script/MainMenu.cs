/*
 * Drives the main menu canvas: it fits the scaling to the screen shape, pages through four help
 * images, shows timed tips and handles the exit dialog. It also offers a rewarded ad that stops
 * the rain for 45 seconds. The rain path runs from stop_rain through the ad callback to the
 * start_rain coroutine, and chang_music switches the track at each end. Quitting goes through
 * comfirm_exit, which saves the exit time and an offline flag to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour
{
    private int _page = 1;
    void Awake()
    {
        // Screens at least as wide as 1080:1920 (ratio 0.5625) match height. Taller ones, such as
        // 1080x2340 at about 0.46, match width.
        if((float)Screen.currentResolution.width / Screen.currentResolution.height >= 1080f/1920f)
            transform.GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight = 1;
        else
            transform.GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight = 0;
    }
    // Start is called before the first frame update
    void Start()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape only opens the confirmation panel, and quitting waits for comfirm_exit.
            exitgame();
        }
    }

    //从主界面到游戏界面
    public void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }

    //删除所有KEY
    public void ClearAllSaves()
    {
        PlayerPrefs.DeleteAll();
    }

    public void dele_key(string _key)
    {
        PlayerPrefs.DeleteKey(_key);
    }

    private void exitgame()
    {
        transform.Find("Exitgame").gameObject.SetActive(true);
    }

    public void comfirm_exit()
    {
        // The time and flag are written before Application.Quit is called.
        get_off_time();
        PlayerPrefs.SetInt("离线", 1);
        Application.Quit();
    }

    public void next_page()
    {
        // Pages run from 1 to 4, and advancing past 4 wraps to 1 and loads explain_1.
        if(_page < 4)
        {
            _page++;
            string _s = "explain_" + _page.ToString();
            transform.Find("main/set/show_say").transform.GetComponent<Image>()
                 .sprite = Resources.Load("Ui/main/"+_s, typeof(Sprite)) as Sprite;
        }
        else
        {
            _page = 1;
            string _s = "explain_" + _page.ToString();
            transform.Find("main/set/show_say").transform.GetComponent<Image>()
                 .sprite = Resources.Load("Ui/main/" + _s, typeof(Sprite)) as Sprite;

        }
    }

    public void front_page()
    {
        // Going back from page 1 wraps to page 4, the mirror of next_page.
        if (_page > 1)
        {
            _page--;
            string _s = "explain_" + _page.ToString();
            transform.Find("main/set/show_say").transform.GetComponent<Image>()
                 .sprite = Resources.Load("Ui/main/" + _s, typeof(Sprite)) as Sprite;
        }
        else
        {
            _page = 4;
            string _s = "explain_" + _page.ToString();
            transform.Find("main/set/show_say").transform.GetComponent<Image>()
                 .sprite = Resources.Load("Ui/main/" + _s, typeof(Sprite)) as Sprite;

        }
    }

    public void show_tips(string _tips)
    {
        GameObject.Find("UI/tips").transform.localPosition = new Vector3(0,312,0);
        GameObject.Find("UI/tips").GetComponent<Text>().text = _tips;
        // Each call schedules its own hide after 2 seconds. A second tip shown within that window
        // is therefore hidden when the first timer fires.
        Invoke("del_tips", 2);
    }

    void del_tips()
    {
        GameObject.Find("UI/tips").transform.localPosition = new Vector3(2000, 0, 0);
    }
    
    //退出的时间
    private void get_off_time()
    {
        // Stores local time as fixed-width, zero-padded 24-hour text.
        string _d = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        PlayerPrefs.SetString("退出游戏的时间",_d);
    }

    public void moveto_out(GameObject _g)
    {
        _g.transform.localPosition= new Vector3(2000, 0, 0);
    }
    public void moveto_in(GameObject _g)
    {
        _g.transform.localPosition = new Vector3(0, 0, 0);
    }
    public void stop_rain(GameObject _g)
    {
        // If an ad is ready but one is already playing, no tip is shown and nothing happens.
        if (Advertisement.IsReady())
        {
            if (Advertisement.isShowing == false)
            {
                Advertisement.Show(new ShowOptions { resultCallback = result =>
                {
                    // Only a finished view has an effect: it hides the rain object and character,
                    // switches to bg3 and starts the 45-second restore. Skipped or failed views do
                    // nothing.
                    if (result != ShowResult.Finished)
                        return;
                    transform.Find("main/wawa").gameObject.SetActive(false);
                    _g.SetActive(false);
                    chang_music("bg3");
                    StartCoroutine(start_rain(_g));
                    PlayerPrefs.SetInt("island1_32图鉴", 30);
                } });
            }
        }
        else
        { 
            show_tips("思念不够强烈无法祈祷晴天");
        }
    }

    IEnumerator start_rain(GameObject _g)
    {
        // After 45 seconds the hidden object and character come back and the music returns to bg1.
        yield return new WaitForSeconds(45);
        _g.SetActive(true);
        transform.Find("main/wawa").gameObject.SetActive(true);
        chang_music("bg1");
        StopCoroutine(start_rain(_g));
    }

    private void chang_music(string _bg)
    {
        // Finds the camera by name and loads the clip from Resources/sound, so an unknown name
        // leaves the clip null.
        GameObject.Find ("Main Camera").transform.GetComponent <AudioSource>() .clip = Resources.Load("sound/" + _bg, typeof(AudioClip)) as AudioClip;
        GameObject.Find("Main Camera").transform.GetComponent<AudioSource>().Play();
    }

    public void to_scence(string _scence)
    {
        SceneManager.LoadScene(_scence);
    }
}
