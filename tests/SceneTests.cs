/*
 * Drives the example game scene by scene through the Play base class: Open loads a scene, Click
 * presses a named button, Wait and Host.Frame advance time, and Text, Any and All read or find
 * objects. Each test seeds PlayerPrefs, playerdata.json or static fields before opening a scene.
 * It then checks screen text, animator states, positions and counts, and what was saved to
 * PlayerPrefs and to the JSON exposed as Json. Static game state such as Movement.speed and
 * NewGameButtons.map_type is set directly, because scenes read it when they start.
 */
using System;
using System.IO;
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game played through the example's scenes, from the main screen to the death screen and the saved data.
public class SceneTests : Play
{
    /// <summary>
    /// The seeded file uses compact JSON while later tests match "\"money\": 0" with a space, so
    /// the loader reads the compact form and the writer emits spaced output. The one-second,
    /// one-wave high score checks the singular wording, and Crossfade should already be in FadeIn
    /// on open.
    /// </summary>
    [Fact]
    public void Main_Screen_opens_with_saved_coins_high_score_and_version()
    {
        File.WriteAllText(Path.Combine(data, "playerdata.json"), "{\"money\":42,\"high_score\":1}");
        PlayerPrefs.SetInt("plays", 1);
        PlayerPrefs.SetInt("hightime", 1);
        Open("Main Screen");
        Assert.Equal("42 coins", Text("Coins"));
        Assert.Equal("High Score:  1 second and 1 wave", Text("Best"));
        Assert.Equal("V1.0.0 Beta", Text("Version"));
        Assert.Equal("FadeIn", Any("Crossfade").GetComponent<Animator>().state);
    }

    /// <summary>
    /// Each button must start the FadeOut crossfade first and change scene only after half a
    /// second. Speed is set to 20 before Back so the test can show that returning resets it to 9.
    /// Json must contain a money entry afterwards, so leaving a screen writes the save file.
    /// </summary>
    [Theory]
    [InlineData("New Game", "NewGame")]
    [InlineData("Customize", "Customize")]
    [InlineData("Patch Notes", "Patch_notes")]
    [InlineData("Settings", "Settings")]
    [InlineData("Statistics", "Statistics")]
    public void Menu_buttons_open_their_screens_and_Back_returns(string button, string scene)
    {
        Open("Main Screen");
        Click(button);
        Assert.Equal("FadeOut", Any("Crossfade").GetComponent<Animator>().state);
        Wait(0.5f);
        Assert.Equal(scene, Scene);
        Movement.speed = 20;
        Click("Back");
        Wait(0.5f);
        Assert.Equal("Main Screen", Scene);
        Assert.Equal(9, Movement.speed);
        Assert.Contains("\"money\"", Json);
    }

    /// <summary>
    /// Exit must not quit while the fade plays; QuitRequested turns true only after the 0.5 s wait.
    /// </summary>
    [Fact]
    public void Exit_fades_out_and_quits()
    {
        Open("Main Screen");
        Click("Exit");
        Assert.Equal("FadeOut", Any("Crossfade").GetComponent<Animator>().state);
        Assert.False(Host.QuitRequested);
        Wait(0.5f);
        Assert.True(Host.QuitRequested);
    }

    /// <summary>
    /// OpenURL is reported by writing a line to Console.Out, so the test swaps in a StringWriter
    /// and restores the old writer in finally, so a failing click does not leave the console
    /// redirected. The expected lines pin the exact order and target of each link button.
    /// </summary>
    [Fact]
    public void Link_buttons_open_their_pages()
    {
        Open("Main Screen");
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { Click("Itch"); Click("GitHub"); Click("Profile"); }
        finally { Console.SetOut(console); }
        Assert.Equal(new[] { "OpenURL: https://games.example/mallow-rush-the-pixel-bandit", "OpenURL: https://code.example/developer/ThePixelBanditExe", "OpenURL: https://code.example/developer" },
            printed.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    /// <summary>
    /// The Reset object is captured before the click because Unity's overloaded == treats a
    /// destroyed object as null, so the later check proves it was destroyed. The scene reloads as
    /// Settings. Coins and Color2 come back as 0 rather than the -1 default, so reset writes fresh
    /// zero values. TofuKills is gone entirely, and the JSON is rewritten with money 0.
    /// </summary>
    [Fact]
    public void Reset_all_deletes_the_prefs_writes_fresh_data_and_reloads()
    {
        PlayerPrefs.SetInt("Coins", 100);
        PlayerPrefs.SetInt("Color2", 1);
        PlayerPrefs.SetInt("TofuKills", 7);
        Open("Settings");
        GameObject reset = GameObject.Find("Reset");
        Click("Reset");
        Assert.True(reset == null);
        Assert.Equal("Settings", Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("Coins", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("Color2", -1));
        Assert.False(PlayerPrefs.HasKey("TofuKills"));
        Assert.Contains("\"money\": 0", Json);
    }

    /// <summary>
    /// The test treats each click as moving the hover to that button. After 0.2 s the hovered one
    /// should reach 1.1 scale and the one left behind should be back at 1.
    /// </summary>
    [Fact]
    public void A_hovered_button_grows_and_shrinks_back()
    {
        Open("Main Screen");
        Click("Itch");
        Wait(0.2f);
        Assert.Equal(1.1f, GameObject.Find("Itch").transform.localScale.y, 3);
        Click("GitHub");
        Wait(0.2f);
        Assert.Equal(1f, GameObject.Find("Itch").transform.localScale.x, 3);
        Assert.Equal(1.1f, GameObject.Find("GitHub").transform.localScale.x, 3);
    }

    /// <summary>
    /// Down moves the stats list to an anchored y of 645, and Up returns it to exactly 0.
    /// </summary>
    [Fact]
    public void Statistics_arrows_scroll_down_and_back_up()
    {
        Open("Statistics");
        Click("Down");
        Assert.Equal(645f, GameObject.Find("Stats list").GetComponent<RectTransform>().anchoredPosition.y);
        Click("Up");
        Assert.Equal(0f, GameObject.Find("Stats list").GetComponent<RectTransform>().anchoredPosition.y);
    }

    /// <summary>
    /// Each choice sets a static and slides its row's marker. Snow, Low and Fast give map_type 1,
    /// LowQuality true and 20 s waves, with markers at 60, -40 and 160. Grass, High and Slow give
    /// 0, false and 40 s, with markers at -40, 60 and -40. Medium gives 30 s, puts the speed marker
    /// at 60 and widens it to 1.4. Start must count one play and reset speed from 20 to 9 before
    /// Loading opens.
    /// </summary>
    [Fact]
    public void New_game_choices_move_the_markers_and_Start_loads_the_game()
    {
        Open("NewGame");
        Click("Snow"); Click("Low"); Click("Fast");
        Assert.Equal((1, true, 20f), (NewGameButtons.map_type, NewGameButtons.LowQuality, EnemyManager.wavetimes));
        Assert.Equal((60f, -40f, 160f), (Marker("Map"), Marker("Quality"), Marker("Speed")));
        Click("Grass"); Click("High"); Click("Slow");
        Assert.Equal((0, false, 40f), (NewGameButtons.map_type, NewGameButtons.LowQuality, EnemyManager.wavetimes));
        Assert.Equal((-40f, 60f, -40f), (Marker("Map"), Marker("Quality"), Marker("Speed")));
        Click("Medium");
        Assert.Equal((30f, 60f, 1.4f), (EnemyManager.wavetimes, Marker("Speed"), GameObject.Find("Speed marker").transform.localScale.x));
        Movement.speed = 20;
        Click("Start");
        Wait(0.5f);
        Assert.Equal("Loading", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("plays"));
        Assert.Equal(9, Movement.speed);
    }

    /// <summary>
    /// Reads the horizontal anchored position of the object named after the row plus " marker".
    /// </summary>
    static float Marker(string name) => GameObject.Find(name + " marker").GetComponent<RectTransform>().anchoredPosition.x;

    /// <summary>
    /// Color3 and Face2 are marked owned before opening, and one frame runs before the clicks.
    /// Picking them must rename the preview "Happy Mint Mallow", set the body colour's green
    /// channel to 1, and swap the face image to that component's HappyFace sprite.
    /// </summary>
    [Fact]
    public void The_picked_colour_and_face_show_in_the_preview_and_the_name()
    {
        PlayerPrefs.SetInt("Color3", 1);
        PlayerPrefs.SetInt("Face2", 1);
        Open("Customize");
        Host.Frame();
        Click("Color3");
        Click("Face2");
        Assert.Equal("Happy Mint Mallow", Text("Mallow name"));
        Assert.Equal(1f, GameObject.Find("Mallow").GetComponent<Image>().color.g);
        Assert.Same(GameObject.Find("Mallow face").GetComponent<MallowFace>().HappyFace, GameObject.Find("Mallow face").GetComponent<Image>().sprite);
    }

    /// <summary>
    /// With 120 coins, Color2 at 100 leaves 20, and the new balance is saved to JSON. Color3 costs
    /// more than 20, so it only plays no_coins and changes nothing. Face3 is named in free_item_3,
    /// so its tag shows FREE and it unlocks without spending.
    /// </summary>
    [Fact]
    public void Buying_unlocks_with_enough_coins_plays_no_coins_without_and_vouchers_are_free()
    {
        PlayerPrefs.SetInt("Coins", 120);
        PlayerPrefs.SetString("free_item_3", "Face3");
        Open("Customize");
        Assert.Equal("FREE", Any("Face3 price").transform.Find("Text (TMP)").GetComponent<TMP_Text>().text);
        Assert.Equal("100", Any("Color2 price").transform.Find("Text (TMP)").GetComponent<TMP_Text>().text);

        Click("Color2");
        Assert.Equal((1, 20), (PlayerPrefs.GetInt("Color2"), PlayerPrefs.GetInt("Coins")));
        Assert.Contains("\"money\": 20", Json);
        Click("Color3");
        Assert.Equal("no_coins", Any("Color3 price").GetComponent<Animator>().state);
        Assert.Equal((0, 20), (PlayerPrefs.GetInt("Color3"), PlayerPrefs.GetInt("Coins")));
        Click("Face3");
        Assert.Equal((1, 20), (PlayerPrefs.GetInt("Face3"), PlayerPrefs.GetInt("Coins")));

        // Reopening shows that an owned item loses its price tag. Clicking it then selects it as
        // the "Burned" colour and leaves the balance at 20.
        Open("Customize");
        Host.Frame();
        Assert.Empty(All("Color2 price"));
        Click("Color2");
        Assert.Equal("Burned", PlayerPrefs.GetString("MallowColor"));
        Assert.Equal(20, PlayerPrefs.GetInt("Coins"));
    }

    /// <summary>
    /// The exact object counts per theme are pinned, so any change to generation amounts breaks
    /// these checks.
    /// </summary>
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void The_map_is_generated_for_the_theme_around_a_clear_start(int theme)
    {
        NewGameButtons.map_type = theme;
        Open("Loading");
        // Sums the live instances of each named prefab clone.
        int Count(params string[] names) => names.Sum(n => All(n + "(Clone)").Length);
        Assert.Equal(theme == 0 ? 2301 : 0, Count("grass1", "grass2", "grass3", "grass4", "smallgrass1", "smallgrass2", "smallgrass3"));
        Assert.Equal(theme == 0 ? 26 : 0, Count("leaf1", "leaf2"));
        Assert.Equal(theme == 0 ? 1 : 0, Count("egg1"));
        Assert.Equal(theme == 1 ? 2001 : 0, Count("ice1", "ice2", "ice3"));
        Assert.Equal(theme == 1 ? 301 : 0, Count("snowflake1", "snowflake2", "snowflake3", "snowflake4", "snowflake5"));
        Assert.Equal(theme == 1, Any("Snow_Particles").activeSelf);
        Assert.Equal(theme == 0, Any("Default_Particles").activeSelf);
        Assert.Equal(theme == 1 ? 61 : 21, Count("torch"));
        Assert.Equal(73, Count("barrel", "barrel2"));
        Assert.True(Count("wall") > 0 && Count("verticalwall") > 0 && Count("stone1", "stone2", "stone3", "stone4") > 0);
        Assert.True(Count("mushroom1", "mushroom2", "mushroom3", "mushroom4") > 0);
        Assert.Equal(16, Count("apple"));
        Vector3 start = Player.transform.position;
        // No generated clone may sit within half a unit of the player's start on either axis. The
        // player and objects carrying MeleeFollow are exempt.
        Assert.DoesNotContain(Host.Objects, o => o.name.EndsWith("(Clone)") && o != Player && o.GetComponent<MeleeFollow>() == null
            && Math.Abs(o.transform.position.x - start.x) < 0.5f && Math.Abs(o.transform.position.y - start.y) < 0.5f);
        // After one frame, every tofu's snow trail must be active only on the snow theme.
        Host.Frame();
        Assert.All(All("tofu(Clone)"), t => Assert.Equal(theme == 1, t.transform.Find("snow trail").gameObject.activeSelf));

        // With the player made invulnerable, 30 s of play must add exactly one apple to the 16
        // placed at generation.
        Movement.can_get_attacked = false;
        Wait(30);
        Assert.Equal(17, Count("apple"));
    }

    /// <summary>
    /// Checks movement against default speed 9. One second of right input moves 9 units, and the
    /// camera follows at the player's x and y with z fixed at -5. A 0.2 s dash covers 3.6 units,
    /// twice the walking distance in that time.
    /// </summary>
    [Fact]
    public void The_player_moves_dashes_is_followed_by_the_camera_and_is_slowed_or_stunned()
    {
        Open("Loading");
        Movement.can_get_attacked = false;
        Transform player = Player.transform;
        float x = player.position.x;
        Host.SetAxes(1, 0);
        Wait(1);
        Assert.Equal(x + 9, player.position.x, 1);
        Assert.Equal(new Vector3(player.position.x, player.position.y, -5), GameObject.Find("Main Camera").transform.position);

        x = player.position.x;
        Host.Press(KeyCode.Space);
        Wait(0.2f);
        Assert.Equal(x + 3.6f, player.position.x, 1);
        Wait(1);
        // Partway through the cooldown, the dash sensor's width should lie between 10 and 30, and
        // the dash should be over after about 3.4 s in all.
        Assert.InRange(Any("DashSensor").GetComponent<RectTransform>().sizeDelta.x, 10, 30);
        Wait(2.2f);
        Assert.False(Player.GetComponent<Movement>().DoDash);

        // Slowness cuts one second of travel to 6.75 units, three quarters of 9. A stun then holds
        // the player still for 0.4 s, and moving up shows the back-facing sprite.
        EffectManager.Slowness_time = 3;
        x = player.position.x;
        Wait(1);
        Assert.Equal(x + 6.75f, player.position.x, 1);
        EffectManager.Stun_time = 0.5f;
        x = player.position.x;
        Wait(0.4f);
        Assert.Equal(x, player.position.x, 3);
        Host.SetAxes(0, 1);
        Wait(0.2f);
        Assert.True(GameObject.Find("PlayerBack") != null);
    }

    /// <summary>
    /// Four tofus exist after the first frame. Every one must end up nearer than the farthest
    /// starting distance, and each must face the player: its x scale is negative when it stands to
    /// the player's left.
    /// </summary>
    [Fact]
    public void Enemies_chase_hit_face_the_player_despawn_far_away_and_mines_hurt()
    {
        Open("Loading");
        Host.Frame();
        GameObject[] tofus = All("tofu(Clone)");
        Assert.Equal(4, tofus.Length);
        float[] before = tofus.Select(t => Vector3.Distance(t.transform.position, Player.transform.position)).ToArray();
        Wait(1);
        Assert.All(tofus, t => Assert.True(Vector3.Distance(t.transform.position, Player.transform.position) < before.Max()));
        Assert.All(tofus, t => Assert.Equal(t.transform.position.x < Player.transform.position.x, t.transform.localScale.x < 0));
        // A tofu moved 100 units away must be destroyed within 3 s, which the Unity null
        // comparison confirms. Health below 100 shows the others reached and hit the player.
        tofus[0].transform.position = Player.transform.position + new Vector3(100, 0, 0);
        Wait(3);
        Assert.True(tofus[0] == null);
        Assert.True(Movement.health < 100);

        // A mine placed on the player must blow up in one frame, take at least 5 health and be
        // recorded as LastAttacker.
        Movement.health = 100;
        GameObject mine = Spawn("mine", Player.transform.position);
        Host.Frame();
        Assert.True(mine == null);
        Assert.True(Movement.health <= 95);
        Assert.Equal("mine(Clone)", Movement.LastAttacker.name);
    }

    /// <summary>
    /// With critchance 100, every hit crits. The expected values are 32 - 11.2 = 20.8 for the tofu
    /// and 24 - 11.2 = 12.8 for the barrel, both hit once by the first orb.
    /// </summary>
    [Fact]
    public void Attacks_hit_enemies_and_loot_boxes_and_unlocked_attacks_start()
    {
        Open("Loading");
        Movement.critchance = 100;
        Transform orb = Any("Orb1").transform.GetChild(0);
        GameObject tofu = Spawn("tofu", orb.position);
        GameObject barrel = Spawn("barrel", orb.position);
        Host.Frame();
        Assert.Equal(32 - 8 * 1.4f, tofu.GetComponent<TofuAI>().health, 3);
        Assert.Equal(24 - 8 * 1.4f, barrel.GetComponent<BarrelAI>().health, 3);

        // Level 1 of categories 3, 4, 5, 7 and 8 unlocks the five attacks listed in order. None
        // may appear at once, but each must show up at least once within 75 frames.
        string[] attacks = { "dagger(Clone)", "shot(Clone)", "LavaRain(Clone)", "pulse(Clone)", "candy indicator(Clone)" };
        Upgrading card = Any("Upgrade1").GetComponent<Upgrading>();
        foreach (int category in new[] { 3, 4, 5, 7, 8 })
        {
            card.UpgradeCategory = category;
            card.UpgradeType = 1;
            card.Ugrade();
        }
        Assert.All(attacks, a => Assert.Empty(All(a)));
        var seen = new System.Collections.Generic.HashSet<string>();
        for (int frame = 0; frame < 75; frame++)
        {
            Host.Frame();
            seen.UnionWith(Host.Objects.Select(o => o.name));
        }
        Assert.Subset(seen, attacks.ToHashSet());
    }

    /// <summary>
    /// Zeroing health kills on the next frame. Each kill counts in PlayerPrefs, a tofu drops one xp
    /// and the broccoli drops one bigxp.
    /// </summary>
    [Fact]
    public void Kills_count_and_drop_xp_and_collected_coins_are_saved()
    {
        Open("Loading");
        GameObject tofu = Spawn("tofu", Player.transform.position + new Vector3(8, 0, 0));
        GameObject broccoli = Spawn("bocolui", Player.transform.position + new Vector3(-8, 0, 0));
        Host.Frame();
        tofu.GetComponent<TofuAI>().health = 0;
        broccoli.GetComponent<BroccoliAI>().health = 0;
        Host.Frame();
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("TofuKills"), PlayerPrefs.GetInt("BrocKills")));
        Assert.Single(All("xp(Clone)"));
        Assert.Single(All("bigxp(Clone)"));

        // A coin one unit away must be picked up within 0.3 s, adding its value of 7 to
        // PlayerPrefs and to the JSON. The counter plays CoinDown on pickup and returns to CoinUp
        // after 2 s.
        GameObject coin = Spawn("coin1", Player.transform.position + new Vector3(1, 0, 0));
        coin.GetComponent<CoinAI>().value = 7;
        Wait(0.3f);
        Assert.True(coin == null);
        Assert.Equal("+ 7 coins", Text("CoinPopup"));
        Assert.Equal(7, PlayerPrefs.GetInt("Coins"));
        Assert.Contains("\"money\": 7", Json);
        Assert.Equal("CoinDown", Any("Coins").GetComponent<Animator>().state);
        Wait(2);
        Assert.Equal("CoinUp", Any("Coins").GetComponent<Animator>().state);
    }

    /// <summary>
    /// An xp count of 12 crosses the level 1 threshold of 10, so the game pauses at level 2 with
    /// three distinct upgrade offers and hides the Pause button.
    /// </summary>
    [Fact]
    public void Level_up_shows_three_different_cards_pauses_and_the_pick_applies_and_resumes()
    {
        Open("Loading");
        Movement.xpcount = 12;
        Host.Frame();
        Wait(0.2f);
        Assert.Equal("2", Text("LevelDisplay"));
        Assert.Equal(0, Time.timeScale);
        var picks = new[] { (Movement.UpgradeCategory1, Movement.UpgradeType1), (Movement.UpgradeCategory2, Movement.UpgradeType2), (Movement.UpgradeCategory3, Movement.UpgradeType3) };
        Assert.Equal(3, picks.Distinct().Count());
        Assert.NotEmpty(Text("Upgrade2 title"));
        Assert.True(GameObject.Find("Pause") == null);

        // Picking the second card records level 1 for its category and type in Upgrading.upg and
        // resumes time. The 2 leftover xp show against a new threshold of 11.
        Click("Upgrade2");
        Assert.Equal(1, Upgrading.upg[picks[1].Item1, picks[1].Item2]);
        Assert.Equal(1, Time.timeScale);
        Assert.True(GameObject.Find("Upgrade1") == null && GameObject.Find("Pause") != null);
        Assert.Equal("Xp: 2/11", Text("XpDisplay"));
    }

    /// <summary>
    /// LowQuality hides Default_Particles even on the grass map. Xp of 5 out of 10 gives a fill
    /// scale of 0.5.
    /// </summary>
    [Fact]
    public void The_HUD_shows_bars_numbers_stats_aura_warning_and_low_quality_hides_particles()
    {
        NewGameButtons.LowQuality = true;
        Open("Loading");
        Movement.can_get_attacked = false;
        Movement.xpcount = 5;
        Wait(1.1f);
        Assert.Equal(("100", "Xp: 5/10", "1", "1"), (Text("HpDisplay"), Text("XpDisplay"), Text("LevelDisplay"), Text("Timer")));
        Assert.Equal("50 fps", Text("FPSDisplay"));
        Assert.StartsWith("Speed: 9m/s", Text("StatDisplay"));
        Assert.Equal(0.5f, Any("XpFill").transform.localScale.x, 3);
        Assert.False(Any("Default_Particles").activeSelf);

        // Info toggles the full stats panel on and then off again.
        Click("Info");
        Assert.StartsWith("Candy Bomb Damage: 20", Text("FullDisplay"));
        Click("Info");
        Assert.True(GameObject.Find("FullDisplay") == null);

        // Taking 85 damage leaves 15 health, so the bar fill is 0.15. That low health turns on the
        // warning and makes the aura mostly opaque.
        Movement.can_get_attacked = true;
        Movement.TakeDamage(85, null);
        Host.Frame();
        Assert.Equal(0.15f, Any("HpBarfill").transform.localScale.x, 2);
        Assert.True(Any("health_warning").activeSelf);
        Assert.True(GameObject.Find("Aura").GetComponent<SpriteRenderer>().color.a > 0.5f);
    }

    /// <summary>
    /// With damage_warning at 0, taking damage must log no exception to Console.Error, which is
    /// captured and restored in finally. The warning's particle system and the Aura object must
    /// both be absent.
    /// </summary>
    [Fact]
    public void With_the_damage_warning_off_the_HUD_goes_on_without_the_warning_and_aura()
    {
        PlayerPrefs.SetFloat("damage_warning", 0);
        var log = new StringWriter();
        TextWriter error = Console.Error;
        Console.SetError(log);
        try { Open("Loading"); Movement.TakeDamage(85, null); Wait(0.1f); }
        finally { Console.SetError(error); }
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.True(Any("health_warning").GetComponent<ParticleSystem>() == null && GameObject.Find("Aura") == null);
    }

    /// <summary>
    /// With 1 s waves, it is still day at 7.9 s and night by 8.9 s. At night the sun is brighter
    /// than 1 and its green channel drops below 1.
    /// </summary>
    [Fact]
    public void Night_falls_after_eight_waves()
    {
        EnemyManager.wavetimes = 1;
        Open("Loading");
        Movement.can_get_attacked = false;
        var cycle = Any("DayNightCycleManager").GetComponent<DayNightCycleManager>();
        Wait(7.9f);
        Assert.True(DayNightCycleManager.time);
        Wait(1);
        Assert.False(DayNightCycleManager.time);
        Assert.True(cycle.Sun.intensity > 1 && cycle.Sun.color.g < 1);
    }

    /// <summary>
    /// After 2 s, P pauses and the score reads 2 seconds and 0 waves. A second P resumes and
    /// removes PauseAura.
    /// </summary>
    [Fact]
    public void Pause_and_unpause_show_the_score_and_Quit_saves_the_high_score()
    {
        Open("Loading");
        Movement.can_get_attacked = false;
        Wait(2);
        Host.Press(KeyCode.P);
        Host.Frame();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Current Score: 2 seconds and 0 waves", Text("Score"));
        Host.Press(KeyCode.P);
        Host.Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.True(GameObject.Find("PauseAura") == null);

        // Quitting from the pause menu saves the 2 s as hightime before fading back to Main
        // Screen.
        Click("Pause");
        Assert.Equal(0, Time.timeScale);
        Click("Quit");
        Assert.Equal(2, PlayerPrefs.GetInt("hightime"));
        Wait(0.5f);
        Assert.Equal("Main Screen", Scene);
    }

    /// <summary>
    /// Dying with waves set to 3, killed by a tofu, records one TofuDeaths and stores 2 as
    /// waves_passed and highscore. After one second of play, hightime becomes 1.
    /// </summary>
    [Fact]
    public void Death_counts_for_the_enemy_saves_the_score_and_shows_the_death_screen()
    {
        Open("Loading");
        Host.Frame();
        Wait(1);
        EnemyManager.waves = 3;
        Movement.TakeDamage(150, All("tofu(Clone)")[0]);
        Host.Frame();
        Assert.True(Movement.Is_dead);
        Assert.Equal((1, 2, 2, 1), (PlayerPrefs.GetInt("TofuDeaths"), PlayerPrefs.GetInt("waves_passed"), PlayerPrefs.GetInt("highscore"), PlayerPrefs.GetInt("hightime")));
        // The death screen must name the killer and the waves survived and hide the HUD. About 8.5
        // s later it returns to Main Screen.
        Wait(0.5f);
        Assert.Equal("You died to tofu! Better luck next time.\nSurvived for: 2 waves", Text("GeneralDisplay"));
        Assert.True(GameObject.Find("HUD") == null);
        Wait(8);
        Assert.Equal("Main Screen", Scene);
    }

    /// <summary>
    /// Back writes these prefs into playerdata.json. Deleting playerprefs.json and resetting the
    /// host simulates a fresh start, so the values must be read back from playerdata.json alone.
    /// Color2 comes back as 0 rather than the -1 default.
    /// </summary>
    [Fact]
    public void Saved_data_is_written_to_playerdata_json_and_read_back_on_the_next_start()
    {
        PlayerPrefs.SetInt("Coins", 30);
        PlayerPrefs.SetInt("highscore", 2);
        PlayerPrefs.SetInt("Color1", 1);
        PlayerPrefs.SetInt("Face3", 1);
        Open("NewGame");
        Click("Back");

        File.Delete(Path.Combine(data, "playerprefs.json"));
        Host.Reset();
        Scenes.Register();
        Open("Main Screen");
        Assert.Equal((30, 2, 1, 1, 0), (PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("highscore"), PlayerPrefs.GetInt("Color1"), PlayerPrefs.GetInt("Face3"), PlayerPrefs.GetInt("Color2", -1)));
        Assert.Equal("30 coins", Text("Coins"));
    }
}
