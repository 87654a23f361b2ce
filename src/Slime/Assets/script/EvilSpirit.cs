/*
 * Models an enemy whose health and gold reward both grow with the square of its level. Each
 * _attack call lowers its health, and at zero it plays a defeat effect. Its _state path then pays
 * the reward through Ui and destroys the object.
 */
using UnityEngine;

public class EvilSpirit : MonoBehaviour
{
    public float blood;
    public int level;
    private float former;
    private int perish_gold = 2;
    // Start is called before the first frame update
    void Start()
    {
        // Scales the inspector health by level squared plus 50, so blood 10 at level 3 gives 140.
        // former is set after this, so the slider ratio uses the scaled maximum.
        blood = blood * Mathf.Pow(level, 2) + 50;
        perish_gold = perish_gold * (int)Mathf.Pow(level, 2) + 200;
        show_lv();
        former = blood;
    }

    //攻击
    public void _attack()
    {
        transform.GetComponent<Animator>().SetTrigger("attack");
        // Damage per call is ten times the saved command value, which is 10 when no value is
        // stored.
        blood -= PlayerPrefs.GetInt("command", 1)*10;
        if(blood <= 0)
        {
            transform.GetComponentInChildren<UnityEngine.UI.Slider>().value = 0;
            GameObject _boooo = (GameObject)Instantiate(Resources.Load("Frefab/booo"));
            _boooo.transform.SetParent(transform, false);
            _boooo.transform.localScale = new Vector3(300f, 300f, 300f);
            _boooo.transform.localPosition = new Vector3(0f, 0f, -200f);
            _boooo.transform.localRotation = Quaternion.identity;
            PlayWipeAnimation();
        }
        else
        {
            transform.GetComponentInChildren<UnityEngine.UI.Slider>().value = blood / former * 100;
        } 
    }

    //消灭
    public void PlayWipeAnimation()
    {
        transform.GetComponent<Animator>().SetTrigger("wipe");
    }
    private void _state()
    {
        Ui.c_gold = perish_gold;
        transform.root.gameObject.GetComponent<Ui>().show_pop("谢谢你帮我消灭了恶灵在它释放的思念中收集到了：", perish_gold);
        Ui.del_warning();
        Destroy(gameObject);
    }
    private void show_lv()
    {
        string _s_lv = "Lv." + level.ToString();
        transform.Find("Lv").transform.GetComponent<UnityEngine.UI.Text>().text= _s_lv;
    }
}
