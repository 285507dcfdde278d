using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ManagerAndPickupTests : Play
{
    static readonly string[] kinds = { "tofu(Clone)", "bocolui(Clone)", "rice(Clone)", "carrot(Clone)", "aloe(Clone)" };

    static GameObject[] Enemies() => Host.Objects.Where(o => o.GetComponent<MeleeFollow>() != null && o.name.EndsWith("(Clone)")).ToArray();

    [Fact]
    public void A_wave_grows_with_its_number_and_opens_a_kind_each_wave_with_Ricky_every_tenth()
    {
        Open("Loading");
        Assert.Equal(1, EnemyManager.waves);
        Assert.All(Enemies(), e => Assert.Equal("tofu(Clone)", e.name));
        Assert.Equal(4, Enemies().Length);

        var manager = Any("EnemyManager").GetComponent<EnemyManager>();
        foreach (GameObject e in Enemies()) UnityEngine.Object.Destroy(e);
        Host.Frame();
        EnemyManager.waves = 2;
        manager.SpawnWave();
        GameObject[] third = Enemies();
        Assert.Equal(8, third.Length);
        Assert.All(third, e => Assert.Contains(e.name, kinds.Take(3)));
        Assert.All(third, e =>
        {
            float d = Vector3.Distance(e.transform.position, Player.transform.position);
            Assert.InRange(d, 12f, 18f);
            Assert.InRange(e.transform.position.x, -200f, 200f);
            Assert.InRange(e.transform.position.y, -80f, 80f);
            Assert.True(e.activeSelf);
        });

        EnemyManager.waves = 9;
        manager.SpawnWave();
        Assert.Equal(8 + 22 + 1, Enemies().Length);
        Assert.Single(Enemies(), e => e.name == "Ricky(Clone)");
    }

    [Fact]
    public void An_unlocked_attack_gets_the_next_icon_and_counts_towards_the_attacks()
    {
        Open("Loading");
        Upgrading card = Any("Upgrade1").GetComponent<Upgrading>();
        card.UpgradeCategory = 4;
        card.UpgradeType = 1;
        card.Ugrade();
        Host.Frame();
        Assert.Equal(2, IconManager.AttackNumber);
        Assert.Equal(4, IconManager.AttacksList[1]);
        Assert.True(Any("Icon1").activeSelf);
        Assert.False(Any("Icon2").activeSelf);
        Assert.Same(Any("IconManager").GetComponent<IconManager>().shot_icon, Any("Icon1").GetComponent<Image>().sprite);
    }

    [Fact]
    public void Xp_is_drawn_in_and_collected_only_within_the_magnet_range()
    {
        Open("Loading");
        Vector3 p = Player.transform.position;
        GameObject near = UnityEngine.Object.Instantiate(Movement.bigxp, p + new Vector3(1.4f, 0, 0), Quaternion.identity);
        GameObject far = UnityEngine.Object.Instantiate(Movement.bigxp, p + new Vector3(0, 1.7f, 0), Quaternion.identity);
        near.SetActive(true);
        far.SetActive(true);
        Wait(0.5f);
        Assert.True(near == null);
        Assert.Equal(5f, Movement.xpcount);
        Assert.Equal(p + new Vector3(0, 1.7f, 0), far.transform.position);
    }

    [Fact]
    public void A_broken_barrel_drops_xp_and_a_rare_one_also_coins()
    {
        Open("Loading");
        Host.Frame();
        GameObject barrel = Host.Objects.First(o => o.name == "barrel(Clone)");
        GameObject rare = Host.Objects.First(o => o.name == "barrel2(Clone)");
        barrel.GetComponent<BarrelAI>().health = 0;
        rare.GetComponent<RareBarrelAI>().health = -1;
        Vector3 at = rare.transform.position;
        Host.Frame();
        Assert.True(barrel == null && rare == null);
        Assert.Equal(3, All("xp(Clone)").Length);
        Assert.Single(All("verybigxp(Clone)"));
        Assert.Equal(5, Assert.Single(All("coin1(Clone)")).GetComponent<CoinAI>().value);
        Assert.True(Vector3.Distance(All("coin1(Clone)")[0].transform.position, at) < 1);
    }

    [Fact]
    public void The_vouchers_are_stored_from_the_sheet_and_kept_when_nothing_answers()
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        using var sheet = new HttpListener();
        sheet.Prefixes.Add("http://127.0.0.1:" + port + "/");
        sheet.Start();
        Task.Run(() =>
        {
            HttpListenerContext context = sheet.GetContext();
            byte[] body = Encoding.UTF8.GetBytes("Free item\r\nColor2\r\n Face3 \r\n");
            context.Response.OutputStream.Write(body);
            context.Response.Close();
        });

        Environment.SetEnvironmentVariable("MALLOW_SHEET_URL", "http://127.0.0.1:" + port + "/vouchers.csv");
        Open("Main Screen");
        RunUntil(() => PlayerPrefs.HasKey("free_item_1"), 10000);
        Assert.Equal(new[] { "Color2", "Face3", "", "", "" }, Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetString("free_item_" + i)));

        sheet.Stop();
        Open("Main Screen");
        RunUntil(() => false, 1500);
        Assert.Equal("Color2", PlayerPrefs.GetString("free_item_1"));
        Assert.Equal("Face3", PlayerPrefs.GetString("free_item_2"));
    }

    static void RunUntil(Func<bool> done, int milliseconds)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < milliseconds)
        {
            Host.Frame();
            System.Threading.Thread.Sleep(2);
        }
    }
}
