/*
 * Builds each scene and each prefab in code. `scenes` maps a scene name to a method that creates
 * that scene's objects, and `prefabs` maps a resource path to a factory that returns a new
 * GameObject. The test base assigns these tables to SceneManager.scenes and Resources.prefabs, so
 * loading "main" or "game" runs `main` or `game` here. Both scene builders first call `canvas` for
 * the camera and UI root. They then hang named children under it through `add`, and scripts and
 * tests find those children by paths such as UI/game/gold/gold_num.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 场景与预制体：只放脚本会查找的物体（../shared/SCENES.md）
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Keys are the names given to LoadScene, and each value builds its whole scene when called.
    /// </summary>
    public static Dictionary<string, Action> scenes = new Dictionary<string, Action> { { "main", main }, { "game", game } };

    /// <summary>
    /// Each lookup runs its lambda again, so every instance gets its own new children.
    /// </summary>
    public static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>
    {
        { "Frefab/Image", () =>
            {
                GameObject _g = new GameObject("Image") { tag = "ship" };
                _g.AddComponent<Image>();
                _g.AddComponent<touch_drag>();
                // This box has the same 100×100×1 size as the one on recycle in the game scene.
                _g.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
                return _g;
            } },
        { "Frefab/m_ship", () =>
            {
                GameObject _g = new GameObject("m_ship");
                _g.AddComponent<m_ship>();
                add(_g.transform, "form").AddComponent<Image>();
                return _g;
            } },
        { "Frefab/evil", () =>
            {
                GameObject _g = new GameObject("evil");
                _g.AddComponent<EvilSpirit>();
                // The wipe clip calls _state 1 s in. The sea tests see the offline panel still off
                // screen 0.9 s after the last tap and on screen 0.2 s later.
                _g.AddComponent<Animator>().clips["wipe"] = new AnimationEvent { functionName = "_state", time = 1f };
                add(_g.transform, "blood").AddComponent<Slider>().value = 100;
                add(_g.transform, "Lv").AddComponent<Text>();
                return _g;
            } },
        { "Frefab/warning", () => new GameObject("warning") },
        { "Frefab/booo", () => new GameObject("booo") },
        { "Frefab/drif_p", () =>
            {
                GameObject _g = new GameObject("drif_p");
                _g.AddComponent<drifter>();
                _g.AddComponent<Image>();
                // _des_d is called 30 s in, so a bottle made at 60 s and never touched is still
                // there at 89.9 s and gone at 90.1 s in the sea tests.
                _g.AddComponent<Animator>().clips[""] = new AnimationEvent { functionName = "_des_d", time = 30f };
                return _g;
            } },
    };

    /// <summary>
    /// SetParent with false keeps the new object's own local transform, so (x, y) is set relative
    /// to the parent rather than in world space.
    /// </summary>
    static GameObject add(Transform parent, string name, float x = 0, float y = 0)
    {
        GameObject _g = new GameObject(name);
        _g.transform.SetParent(parent, false);
        _g.transform.localPosition = new Vector3(x, y, 0);
        return _g;
    }

    /// <summary>
    /// 两个场景共有的：摄像机，画布UI，退出询问和提示
    /// </summary>
    static Transform canvas()
    {
        // The MainCamera tag lets Camera.main find this camera, and the tests read its AudioSource
        // clip to check which music is playing.
        GameObject _camera = new GameObject("Main Camera") { tag = "MainCamera" };
        _camera.AddComponent<Camera>();
        _camera.AddComponent<AudioSource>();
        GameObject _ui = new GameObject("UI");
        _ui.AddComponent<CanvasScaler>();
        // The exit prompt starts hidden, and pressing Escape shows it.
        add(_ui.transform, "Exitgame").SetActive(false);
        // tips starts at x = 2000, the same spot moveto_out sends panels to, so it stays off
        // screen until a tip moves it in.
        add(_ui.transform, "tips", 2000).AddComponent<Text>();
        return _ui.transform;
    }

    static void main()
    {
        Transform _ui = canvas();
        _ui.gameObject.AddComponent<MainMenu>();
        Transform _main = add(_ui, "main").transform;
        // show_say is the help image that next_page and front_page swap.
        add(add(_main, "set").transform, "show_say").AddComponent<Image>();
        add(_main, "wawa");
        add(_main, "rain");
    }

    static void game()
    {
        Transform _ui = canvas();
        _ui.gameObject.AddComponent<Ui>();
        Transform _game = add(_ui, "game").transform;
        add(add(_game, "gold").transform, "gold_num").AddComponent<Text>();
        GameObject _command = add(_game, "command", -400, 800);
        _command.AddComponent<command>();
        add(_command.transform, "Lv").AddComponent<Text>();
        add(_command.transform, "say").AddComponent<Text>();
        Transform _ship = add(_game, "ship").transform;
        // Eighteen berths, ship1 to ship18, in three rows of six spaced 150 apart: ship1 sits at
        // (-375, -300), ship6 at (375, -300), ship7 at (-375, -450) and ship18 at (375, -600).
        for (int i = 0; i < 18; i++)
            add(_ship, "ship" + (i + 1), i % 6 * 150 - 375, -300 - i / 6 * 150);
        add(_game, "recycle", 400, -800).AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
        add(_game, "Newship").AddComponent<AudioSource>();
        Transform _island_ship = add(add(_game, "sea").transform, "island_ship", 0, 300).transform;
        Transform _island = add(_island_ship, "island").transform;
        // Nine islands, island1_1 to island1_9, in a 3×3 grid: x is -300, 0 or 300 by column (i %
        // 3), and y is 0, 200 or 400 by row (i / 3).
        for (int i = 0; i < 9; i++)
            add(add(_island, "island1_" + (i + 1), i % 3 * 300 - 300, i / 3 * 200).transform, "Lv").AddComponent<Text>();
        // These empty holders are where the ship instances and the evil(Clone) instance end up as
        // children.
        add(_island_ship, "ship");
        add(_island_ship, "evil");
        Transform _groud = add(add(add(_game, "shop").transform, "shop_g").transform, "groud").transform;
        // There is one frame per Ui.max_ship. Frame i's lock label asks for warlock level 2i − 1,
        // so frame2 needs 3 and frame3 needs 5. Its button starts disabled with the price hidden.
        for (int i = 1; i <= Ui.max_ship; i++)
        {
            Transform _frame = add(_groud, "frame" + i).transform;
            add(_frame, "clock").AddComponent<Text>().text = "需术士Lv." + (2 * i - 1);
            GameObject _button = add(_frame, "Button");
            _button.AddComponent<Button>().interactable = false;
            GameObject _gold = add(_button.transform, "gold");
            _gold.SetActive(false);
            add(_gold.transform, "Text").AddComponent<Text>();
        }
        GameObject _ind = add(add(_game, "up_island").transform, "ind_island");
        _ind.AddComponent<Image>();
        add(_ind.transform, "need").AddComponent<Text>();
        add(_ind.transform, "details").AddComponent<Text>();
        // Like tips, the offline panel starts at x = 2000, off screen.
        Transform _offline = add(_game, "offline", 2000).transform;
        add(_offline, "say").AddComponent<Text>();
        add(_offline, "T_G").AddComponent<Text>();
        GameObject _show_ka = add(_game, "show_ka");
        _show_ka.SetActive(false);
        add(_show_ka.transform, "show_illus").AddComponent<Image>();
        Transform _illus = add(_game, "illus").transform;
        // Handbook buttons illus_11 to illus_32, 22 in all, each starting disabled.
        for (int i = 11; i <= 32; i++)
            add(_illus, "illus_" + i).AddComponent<Button>().interactable = false;
        add(_game, "rain");
    }
}
