/*
 * A bottle that, when clicked, either pays gold or, on a low roll, reveals and records a
 * collection card. It then fades out and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class drifter : MonoBehaviour
{
    public int illus; 
    private string _illus_name = "island1_";
    void Start()
    {
        // The integer range excludes 50, so illus is 11 to 49 and the card name runs from
        // island1_11 to island1_49.
        illus = Random.Range(11, 50);
        _illus_name +=illus.ToString();
    }

    void Update()
    {

    }
    public void _click()
    {
        // Rolls of 28 to 49 pay gold; command 3 gives 2*9+200 = 218. Rolls of 11 to 27 show the
        // card image and set its key to 30.
        if(illus > 27)//普通
        {
            int _c = 2*(int)Mathf.Pow(PlayerPrefs.GetInt("command", 1),2) + 200;
            Ui.c_gold = _c;
            transform.root.gameObject.GetComponent<Ui>().show_pop("不知是谁把这样的思念放置在漂流瓶里我们收获了：", _c);
        }
        else
        {
            transform.root.transform.Find("game/show_ka").gameObject.SetActive(true);
            transform.root.transform.Find("game/show_ka/show_illus").transform.GetComponent<UnityEngine.UI.Image>()
                 .sprite = Resources.Load("Ui/public/" + _illus_name , typeof(Sprite)) as Sprite;
            PlayerPrefs.SetInt(_illus_name + "图鉴", 30);
        }
        StartCoroutine(del_bottle(gameObject));
    }
    IEnumerator del_bottle(GameObject _g)
    {
        Color _c = _g.GetComponent<UnityEngine.UI.Image>().color;
        // Alpha drops by 0.02 every 0.03 seconds, which is about 50 steps or 1.5 seconds before
        // Destroy.
        for (float z = 1f; z >= 0f; z -= 0.02f)
        {
            _c.a = z;
            _g.GetComponent<UnityEngine.UI.Image>().color = _c;
            yield return new WaitForSeconds(0.03f);
        }
        StopCoroutine(del_bottle(_g));
        Destroy(_g);
    }

    private void _des_d()
    {
        Destroy(gameObject);
    }
}
