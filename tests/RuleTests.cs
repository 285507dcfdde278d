using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using StandIn;
using UnityEngine;
using Xunit;

// The rules that the game rests on: upgrades, damage, xp, high score, deaths, saved data and the enemies.
public class RuleTests : Play
{
    [Fact]
    public void Each_upgrade_changes_what_it_names_and_is_counted()
    {
        Open("Loading");
        Upgrading card = Any("Upgrade1").GetComponent<Upgrading>();
        // Each row gives the change one upgrade must make. Cooldown rows are negative because the
        // upgrade shortens them.
        var table = new (int category, int type, Func<float> value, float change)[]
        {
            (1, 1, () => Movement.maxhealth, 20), (1, 2, () => Movement.speed, 0.2f), (1, 3, () => Movement.regen, 0.2f),
            (1, 4, () => Movement.critchance, 0.2f), (1, 5, () => Movement.critmultiplier, 0.1f), (1, 6, () => Movement.defence, 1),
            (1, 7, () => Movement.xprange, 0.25f),
            (2, 1, () => AttackController.OrbitDamage, 1), (2, 2, () => AttackController.OrbitSpeed, 0.375f),
            (2, 3, () => Any("Orb3").transform.localScale.x, 0.125f),
            (3, 2, () => AttackController.DaggerDamage, 1), (3, 3, () => AttackController.DaggerAmount, 1), (3, 4, () => AttackController.DaggerCooldown, -0.35f),
            (4, 2, () => Any("shot").transform.localScale.x, 1.2f), (4, 3, () => AttackController.ShotDamage, 3),
            (4, 4, () => AttackController.ShotCooldown, -1.25f), (4, 5, () => AttackController.ShotAmount, 1),
            (5, 2, () => AttackController.RainDamage, 0.2f), (5, 3, () => AttackController.RainPower, 1), (5, 4, () => Any("LavaRain").transform.localScale.y, 1),
            (6, 1, () => Movement.DashCooldown, -0.5f), (6, 2, () => Movement.DashSpeed, 0.2f),
            (7, 2, () => AttackController.FirePulseTime, 0.1f), (7, 3, () => AttackController.FirePulseDamage, 1),
            (7, 4, () => AttackController.FirePulseAmount, 1), (7, 5, () => AttackController.FirePulseCD, -0.5f),
            (8, 2, () => AttackController.CandyBombDamage, 5), (8, 3, () => AttackController.CandyBombCooldown, -0.5f),
            (8, 4, () => Any("candy explosion").transform.localScale.x, 2), (8, 5, () => AttackController.CandyBombDrops, 2),
        };
        foreach (var (category, type, value, change) in table)
        {
            float before = value();
            card.UpgradeCategory = category;
            card.UpgradeType = type;
            card.Ugrade();
            // Compared to three decimals because sums of floats such as 0.2f are not exact.
            Assert.Equal(before + change, value(), 3);
            // Every pair appears once in the table and starts at zero, so each upgrade counter
            // must read exactly 1.
            Assert.Equal(1, Upgrading.upg[category, type]);
        }
    }

    [Fact]
    public void Shuffle_never_offers_a_capped_upgrade_nor_an_unlock_past_five_attacks()
    {
        Upgrading.Reset_Abilities();
        // Each of these pairs is set to a level that the shuffle must treat as full.
        Upgrading.upg[1, 4] = 14; Upgrading.upg[2, 1] = 5; Upgrading.upg[2, 4] = 2; Upgrading.upg[6, 1] = 3; Upgrading.upg[8, 1] = 1;
        var capped = new[] { (1, 4), (2, 1), (2, 4), (6, 1), (8, 1) };
        // Two thousand draws make it meaningful that a pair never shows up. The (3, 1) check
        // proves that unlocks are still being offered.
        var offered = Enumerable.Range(0, 2000).Select(_ => { Movement.Shuffle(1); return (Movement.UpgradeCategory1, Movement.UpgradeType1); }).ToArray();
        Assert.Empty(offered.Intersect(capped));
        Assert.Contains((3, 1), offered);

        // Five attacks are now held, so unlocking another attack must be refused.
        IconManager.AttackNumber = 5;
        IconManager.AttacksList = new[] { 0, 3, 4, 5, 7, 0 };
        foreach (int category in new[] { 3, 4, 5, 7 }) Upgrading.upg[category, 1] = 1;
        // Category 8 is reopened so that only the five-attack limit can keep its unlock out.
        Upgrading.upg[8, 1] = 0;
        for (int i = 0; i < 2000; i++)
        {
            Movement.Shuffle(2);
            // Type 1 in categories 1, 2 and 6 is not an attack unlock, so it may still be offered.
            Assert.False(Movement.UpgradeType2 == 1 && Movement.UpgradeCategory2 > 2 && Movement.UpgradeCategory2 != 6);
        }
    }

    [Fact]
    public void The_three_cards_always_differ()
    {
        Open("Loading");
        // The high defence keeps enemies from killing the player during the forty level-ups.
        Movement.defence = 1000;
        for (int i = 0; i < 40; i++)
        {
            // Enough xp to force a level-up on every pass.
            Movement.xpcount = 1000;
            Wait(0.2f);
            var picks = new[] { (Movement.UpgradeCategory1, Movement.UpgradeType1), (Movement.UpgradeCategory2, Movement.UpgradeType2), (Movement.UpgradeCategory3, Movement.UpgradeType3) };
            Assert.Equal(3, picks.Distinct().Count());
            Click("Upgrade" + (i % 3 + 1));
        }
    }

    [Fact]
    public void Defence_reduces_damage_but_never_heals_and_no_damage_while_protected_or_dead()
    {
        // Defence 5 against 3 damage would give a negative hit, so health must stay at 50. Against
        // 12 it gives 12 − 5 = 7, leaving 43.
        Movement.health = 50;
        Movement.defence = 5;
        Movement.TakeDamage(3, null);
        Assert.Equal(50, Movement.health);
        Movement.TakeDamage(12, null);
        Assert.Equal(43, Movement.health);
        Movement.can_get_attacked = false;
        Movement.TakeDamage(12, null);
        Assert.Equal(43, Movement.health);
        Movement.can_get_attacked = true;
        Movement.Is_dead = true;
        Movement.TakeDamage(12, null);
        Assert.Equal(43, Movement.health);
    }

    [Fact]
    public void Xp_past_the_threshold_carries_over_and_the_threshold_grows()
    {
        Open("Loading");
        Movement.defence = 1000;
        // 25 xp against a threshold of 10 gives level 2 with 15 left. The next threshold is 11, so
        // 15 − 11 = 4 at level 3, where the threshold is 12.
        Movement.xpcount = 25;
        Wait(0.2f);
        Assert.Equal((2, 15f), (Movement.LevelCounter, Movement.xpcount));
        Click("Upgrade1");
        Wait(0.2f);
        Assert.Equal((3, 4f), (Movement.LevelCounter, Movement.xpcount));
        Assert.Equal("Xp: 4/12", Text("XpDisplay"));
    }

    [Fact]
    public void More_waves_win_the_high_score_and_as_many_waves_win_only_with_more_time()
    {
        // The best run so far is 3 waves and 50 seconds. A run is saved as waves − 1. With 4 waves
        // that is 3, so only a longer time wins; 3 waves saves 2 and loses; 6 waves saves 5 and
        // wins even with less time.
        PlayerPrefs.SetInt("highscore", 3);
        PlayerPrefs.SetInt("hightime", 50);
        (int, int) Score(int waves, int time)
        {
            EnemyManager.waves = waves;
            TimeManager.ActualTime = time;
            Movement.SetHighScore();
            return (PlayerPrefs.GetInt("highscore"), PlayerPrefs.GetInt("hightime"));
        }
        Assert.Equal((3, 50), Score(4, 40));
        Assert.Equal((3, 60), Score(4, 60));
        Assert.Equal((3, 60), Score(3, 500));
        Assert.Equal((5, 10), Score(6, 10));
        // The high score must also be written into playerdata.json.
        Assert.Contains("\"high_score\": 5", Json);
    }

    [Fact]
    public void A_death_counts_for_the_kind_whose_mine_or_aloe_dealt_it()
    {
        EnemyManager.waves = 4;
        // Kind is taken from the name with its clone suffixes. A mine counts for Rice and a big
        // mine for Ricky. Aloes of every size count for Aloe.
        foreach (var (killer, counter) in new[] { ("mine(Clone)", "RiceDeaths"), ("big_mine(Clone)", "RickyDeaths"), ("aloe(Clone)(Clone)(Clone)", "AloeDeaths"), ("aloe(Clone)", "AloeDeaths") })
        {
            Movement.LastAttacker = new GameObject(killer);
            Movement.OnDeath_stats();
        }
        // waves_passed collects 4 deaths × (4 − 1) waves = 12.
        Assert.Equal((1, 1, 2, 12), (PlayerPrefs.GetInt("RiceDeaths"), PlayerPrefs.GetInt("RickyDeaths"), PlayerPrefs.GetInt("AloeDeaths"), PlayerPrefs.GetInt("waves_passed")));
    }

    [Fact]
    public void Player_data_with_missing_or_short_colour_and_face_lists_still_loads()
    {
        // Only one colour entry and no faces, as in data saved by a shorter list.
        File.WriteAllText(Path.Combine(data, "playerdata.json"), "{\"money\":5,\"high_score\":2,\"col\":[{\"unlocked\":1}]}");
        PlayerData.load_data();
        Assert.Equal((5, 2), (PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("highscore")));
        // Missing entries must be stored as 0 rather than left unset, since the -1 default would
        // show an unset key.
        Assert.Equal((0, 0, 0), (PlayerPrefs.GetInt("Color0", -1), PlayerPrefs.GetInt("Color28", -1), PlayerPrefs.GetInt("Face9", -1)));
    }

    [Fact]
    public void The_carrot_loses_its_shield_once_before_its_health()
    {
        Open("Loading");
        GameObject carrot = Spawn("carrot", Player.transform.position + new Vector3(12, 0, 0));
        Host.Frame();
        CarrotAI ai = carrot.GetComponent<CarrotAI>();
        // 31 must not cost the shield. The drop to 25 must use it up once and set health to 60.
        // The next drop to 25 must stay.
        ai.health = 31;
        Host.Frame();
        Assert.Equal(31, ai.health);
        ai.health = 25;
        Host.Frame();
        Assert.Equal(60, ai.health);
        Assert.Equal("shield_fall", carrot.transform.Find("shield").GetComponent<Animator>().state);
        ai.health = 25;
        Host.Frame();
        Assert.Equal(25, ai.health);
        ai.health = 0;
        Host.Frame();
        Assert.True(carrot == null);
        Assert.Equal(1, PlayerPrefs.GetInt("CarrotKills"));
        // A carrot death drops a single very big xp.
        Assert.Single(All("verybigxp(Clone)"));
    }

    [Fact]
    public void A_big_aloe_splits_into_two_medium_and_a_medium_into_two_small_that_die()
    {
        Open("Loading");
        GameObject big = Spawn("aloe", Player.transform.position + new Vector3(14, 0, 0));
        Host.Frame();
        // Each split makes two aloes with two thirds of the health: 54 → 36 → 24. The scale goes 3
        // for medium and 2 for small.
        Assert.Equal(54, big.GetComponent<AloeAI>().health);
        big.GetComponent<AloeAI>().health = 0;
        // The split is waited for, so the parent is gone and its children exist before the count.
        Wait(0.3f);
        GameObject[] medium = All("aloe(Clone)(Clone)");
        Assert.True(big == null);
        Assert.Equal(2, medium.Length);
        Assert.All(medium, m => Assert.Equal((3f, 36f), (m.transform.localScale.y, m.GetComponent<AloeAI>().health)));

        medium[0].GetComponent<AloeAI>().health = 0;
        Wait(0.3f);
        GameObject[] small = All("aloe(Clone)(Clone)(Clone)");
        Assert.Equal(2, small.Length);
        Assert.All(small, s => Assert.Equal((2f, 24f), (s.transform.localScale.y, s.GetComponent<AloeAI>().health)));

        small[0].GetComponent<AloeAI>().health = 0;
        Wait(0.3f);
        Assert.True(small[0] == null);
        Assert.Single(All("aloe(Clone)(Clone)(Clone)"));
        // A small aloe must not split again.
        Assert.Empty(All("aloe(Clone)(Clone)(Clone)(Clone)"));
        // Three aloes died, but only the small one's death counts as a kill.
        Assert.Equal(1, PlayerPrefs.GetInt("AloeKills"));
    }

    [Fact]
    public void Ricky_drops_mines_goes_through_his_stages_and_drops_coins_and_xp()
    {
        Open("Loading");
        // At wave 10 Ricky must start at 1900 health.
        EnemyManager.waves = 10;
        GameObject ricky = Spawn("Ricky", Player.transform.position + new Vector3(16, 0, 0));
        Host.Frame();
        Host.Frame();
        RickyAI ai = ricky.GetComponent<RickyAI>();
        Assert.Equal((1900f, 1), (ai.health, ai.stage));
        Wait(1.1f);
        Assert.NotEmpty(All("big_mine(Clone)"));
        // Each fraction of 1900 must raise the stage by exactly one, from 2 up to 5.
        float[] health = { 0.7f, 0.45f, 0.2f, 0.1f };
        for (int i = 0; i < health.Length; i++)
        {
            ai.health = 1900 * health[i];
            Host.Frame();
            Assert.Equal(i + 2, ai.stage);
        }
        Assert.Equal((10f, 17f), (ai.speed, ai.dmg));
        Assert.Equal(0.8f, ai.atk_cooldown, 3);
        Wait(0.2f);
        // After a short wait the bar must match 190 / 1900 = 0.1.
        Assert.Equal(0.1f, ai.hp_bar.transform.localScale.x, 2);

        ai.health = 0;
        Host.Frame();
        Assert.True(ricky == null);
        Assert.Equal(1, PlayerPrefs.GetInt("RickyKills"));
        // His death drops one coin worth 20 and sixty very big xp.
        Assert.Equal(20, Assert.Single(All("coin1(Clone)")).GetComponent<CoinAI>().value);
        Assert.Equal(60, All("verybigxp(Clone)").Length);
    }

    [Fact]
    public void The_start_answers_a_move_or_wait_it_cannot_read_with_its_commands_and_reads_on()
    {
        var output = new StringWriter();
        TextReader input = Console.In;
        TextWriter shown = Console.Out;
        // The two lines it cannot read must each print the command list once. The third line must
        // still be read and show the scene.
        Console.SetIn(new StringReader("move 1\nwait soon\nshow\n"));
        Console.SetOut(output);
        // The console is put back in finally, so a failing start cannot leave other tests writing
        // into this buffer.
        try { typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { Array.Empty<string>() }); }
        finally { Console.SetIn(input); Console.SetOut(shown); }
        Assert.Equal(2, Regex.Count(output.ToString(), "Commands: "));
        Assert.Contains("Scene: Main Screen", output.ToString());
    }

    [Fact]
    public async Task A_new_game_clears_the_map_grid_that_earlier_games_filled()
    {
        // Every cell is marked used, as if earlier games had filled the whole grid.
        for (int x = 0; x < 2005; x++)
            for (int y = 0; y < 2005; y++) NdMapGenerator.Decorations[x, y] = 1;
        Open("NewGame");
        // Without the clearing the generator never finds a free cell: fail instead of hanging.
        await Task.Run(() => { Click("Start"); Wait(0.5f); }).WaitAsync(TimeSpan.FromSeconds(60));
        Assert.Equal("Loading", Scene);
        // With seed 1, a cleared grid must give the same 73 barrels as a fresh map.
        Assert.Equal(73, All("barrel(Clone)").Length + All("barrel2(Clone)").Length);
        Assert.True(Player.activeSelf);
    }
}
