/*
 * Moves a ship between the nine island points held as static fields on Ui. On each arrival it pays
 * gold based on the ship's level and the island's saved level. ship_move runs every frame; on
 * arrival it picks the next index and calls Ui.getgold, and two seconds later _next sets the
 * target and reads that island's level. speed is static and shared by every ship.
 */
using UnityEngine;
using UnityEngine.UI;

public class m_ship : MonoBehaviour
{
    private Vector3 next_place = new Vector3(336f, 80f, 0);
    private int limit;
    private int n = 1;
    public static float speed = 100;
    public int level;
    public string sign;
    private int island_lv;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        ship_move();
    }

    private void _next()
    {
        // n is 1 to 9, set by ship_move. The island's level is read from PlayerPrefs under the
        // island object's name and defaults to 1.
        switch (n)
        {
            case 1:
                next_place = Ui.IslandPoint1.transform.localPosition;
                island_lv = PlayerPrefs.GetInt(Ui.IslandPoint1.transform.name, 1);
                break;
            case 2:
                next_place = Ui.IslandPoint2.transform.localPosition;
                island_lv = PlayerPrefs.GetInt(Ui.IslandPoint2.transform.name, 1);
                break;
            case 3:
                next_place = Ui.IslandPoint3.transform.localPosition;
                island_lv = PlayerPrefs.GetInt(Ui.IslandPoint3.transform.name, 1);
                break;
            case 4:
                next_place = Ui.IslandPoint4.transform.localPosition;
                island_lv = PlayerPrefs.GetInt(Ui.IslandPoint4.transform.name, 1);
                break;
            case 5:
                next_place = Ui.IslandPoint5.transform.localPosition;
                island_lv = PlayerPrefs.GetInt(Ui.IslandPoint5.transform.name, 1);
                break;
            case 6:
                next_place = Ui.IslandPoint6.transform.localPosition;
                island_lv = PlayerPrefs.GetInt(Ui.IslandPoint6.transform.name, 1);
                break;
            case 7:
                next_place = Ui.IslandPoint7.transform.localPosition;
                island_lv = PlayerPrefs.GetInt(Ui.IslandPoint7.transform.name, 1);
                break;
            case 8:
                next_place = Ui.IslandPoint8.transform.localPosition;
                island_lv = PlayerPrefs.GetInt(Ui.IslandPoint8.transform.name, 1);
                break;
            case 9:
                next_place = Ui.IslandPoint9.transform.localPosition;
                island_lv = PlayerPrefs.GetInt(Ui.IslandPoint9.transform.name, 1);
                break;

        }
    }
    /// <summary>
    /// Faces the ship along its travel direction by mirroring the x scale when the target lies to
    /// the left.
    /// </summary>
    private void place_angle()
    {
        float _x = next_place.x - transform.localPosition.x;
        if (_x >= 0)
        {
            transform.localScale = Vector3.one;
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }
    private void ship_move()
    {
        // Adds 0 to 5 units per second of random jitter to the shared speed on each frame.
        float _s = speed + Random.Range(0f, 5f);
        transform.localPosition=  Vector3.MoveTowards(transform.localPosition, next_place, _s * Time.deltaTime);
        if (transform.localPosition == next_place)
        {
            // limit counts the frames spent at the target. The ship stays there during the
            // 2-second wait, so only the first frame (limit 1) picks a target and pays. Leaving
            // resets limit to 0.
            limit++;
            if (limit == 1)
            {
                int _up = n;
                // Range(1, 10) gives 1 to 9. If the roll repeats the current index it moves to a
                // neighbour (9 becomes 8, the others go up one), so the ship always leaves.
                n = Random.Range(1, 10);
                if(n == _up)
                {
                    if(n == 9)
                    {
                        n--;
                    }
                    else
                    {
                        n++;
                    }
                }
                // island_lv still holds the level of the island just reached. Before the first
                // _next it is 0, because the starting target at (336, 80) sets no level.
                Ui.getgold(transform.GetComponent<m_ship>().level, island_lv);
                Invoke("_next", 2f);
            }
        }
        else
        {
            limit = 0;
        }
    }
}
