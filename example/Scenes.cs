// The game's scenes, built in code in build order, as Unity's scene files would hold them: the objects
// that each scene's scripts look up, share, click or call GetComponent on. Every other public field is a
// blank placeholder: missing art is blank.
using System;
using System.Linq;
using System.Reflection;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Each scene is a builder method that the host keeps under the scene's name; every builder sets
/// the fields its scripts need, then calls Blanks last so only fields still unset get placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene("Main Screen", MainScreen);
        Host.RegisterScene("NewGame", NewGame);
        // The scene named "Loading" builds the game itself.
        Host.RegisterScene("Loading", Game);
        Host.RegisterScene("Customize", Customize);
        // Patch notes need nothing but the Back button and placeholders.
        Host.RegisterScene("Patch_notes", () => { Menu(); Blanks(null); });
        Host.RegisterScene("Settings", Settings);
        Host.RegisterScene("Statistics", Statistics);
    }

    static void MainScreen()
    {
        // Without MALLOW_SHEET_URL the url stays null; Blanks leaves it so, since it fills only
        // engine-object fields and a string is not one.
        Add<SpreadsheetAPI>("GSapi").url = Environment.GetEnvironmentVariable("MALLOW_SHEET_URL");
        var canvas = Add<Canvas>("Canvas");
        var fade = Obj("Crossfade", canvas.transform);
        fade.AddComponent<Animator>();
        fade.AddComponent<Crossfade>();
        var menu = Add<BaseButtons>("Menu");
        menu.gameObject.AddComponent<PlayerData>();
        MenuButton("New Game", menu.LoadGameSettings);
        MenuButton("Customize", menu.LoadCustomizer);
        MenuButton("Patch Notes", menu.LoadPatchNotes);
        MenuButton("Settings", menu.LoadSettings);
        MenuButton("Statistics", menu.LoadStats);
        // Exit alone gets a text child here, so show prints "Exit label: Exit" for it.
        Text("Exit label", MenuButton("Exit", menu.ExitGame).transform, "Exit");
        MenuButton("Itch", menu.OpenItch);
        MenuButton("GitHub", menu.OpenGitHubProject);
        MenuButton("Profile", menu.OpenGitHubProfile);
        var score = Text("Best");
        score.gameObject.AddComponent<highscore>().hiscore = score;
        var version = Text("Version");
        version.gameObject.AddComponent<VersionInfo>().Version = version;
        CoinsText();
        Preview();
        Blanks(null);
    }

    static void NewGame()
    {
        Menu();
        var choice = Add<NewGameButtons>("NewGameButtons");
        // Add<RectTransform> swaps the new object's Transform for a RectTransform and returns it,
        // so each marker is a bare UI rectangle.
        choice.Select_Map = Add<RectTransform>("Map marker");
        choice.Select_Quality = Add<RectTransform>("Quality marker");
        choice.Select_Speed = Add<RectTransform>("Speed marker");
        Button("Grass", choice.SelectMap_Grass);
        Button("Snow", choice.SelectMap_Snow);
        Button("High", choice.SelectQuality_high);
        Button("Low", choice.SelectQuality_low);
        Button("Fast", choice.SelectSpeed_fast);
        Button("Medium", choice.SelectSpeed_medium);
        Button("Slow", choice.SelectSpeed_slow);
        Button("Start", choice.StartGame);
        Blanks(null);
    }

    /// <summary>
    /// colourNames and colours pair by index; faceNames is indexed by face id 1 to 3, so its entry
    /// 0 is never read.
    /// </summary>
    static readonly string[] colourNames = { "Classic", "Strawberry", "Burned", "Mint" };
    static readonly Color[] colours = { new Color(1, 0, 0), new Color(1, 0.6f, 0.7f), new Color(0.35f, 0.2f, 0.1f), new Color(0.6f, 1, 0.7f) };
    static readonly string[] faceNames = { "", "Neutral", "Happy", "Sad" };

    static void Customize()
    {
        Menu();
        Preview();
        CoinsText();
        var name = Text("Mallow name");
        name.gameObject.AddComponent<TellCustom>().SText = name;
        // Four swatches Color0 to Color3; Color0 is free, and Color1 to Color3 cost 50, 100 and
        // 150.
        for (int i = 0; i < 4; i++)
        {
            var swatch = Obj("Color" + i);
            swatch.AddComponent<Image>();
            var changer = swatch.AddComponent<ColorChanger>();
            changer.changerColor = colours[i];
            changer.ColorName = colourNames[i];
            if (i > 0) PriceTag(swatch.transform, "Color", i, 50 * i);
        }
        // Faces run 1 to 3; Face1 is free, and Face2 and Face3 cost 75 and 150.
        for (int i = 1; i < 4; i++)
        {
            var face = Obj("Face" + i);
            face.AddComponent<Image>();
            var changer = face.AddComponent<FaceChanger>();
            changer.FaceID = i;
            changer.FaceName = faceNames[i];
            if (i > 1) PriceTag(face.transform, "Face", i, 75 * (i - 1));
        }
        Blanks(null);
    }

    // Drawn over a locked item, so it takes the item's clicks until bought.
    static void PriceTag(Transform item, string codename, int number, int price)
    {
        // The tag is a child of the item and named after it, as "Color2 price"; its "Image" and
        // "Text (TMP)" children have the same names under every tag.
        var tag = Obj(item.name + " price", item);
        Add<Image>("Image", tag.transform);
        Add<RectTransform>("Text (TMP)", tag.transform).gameObject.AddComponent<TMP_Text>();
        var buy = tag.AddComponent<Buy_Feature>();
        // The tag's own animator, not the item's.
        buy.animator = tag.AddComponent<Animator>();
        buy.codename = codename;
        buy.color_number = number;
        buy.price = price;
    }

    static void Settings()
    {
        // Menu builds the Back button and returns the BaseButtons, whose ResetALL the Reset button
        // calls.
        Button("Reset", Menu().ResetALL);
        Blanks(null);
    }

    static void Statistics()
    {
        Menu();
        var arrows = Add<StatsArrows>("StatsArrows");
        arrows.scroll_area = Add<RectTransform>("Stats list").gameObject;
        Button("Down", arrows.DownArrow);
        Button("Up", arrows.UpArrow);
        Blanks(null);
    }

    // The game itself. The player comes first, so that its Start resets the run before the others start.
    static void Game()
    {
        // XpAI finds the player by the name "player", so this name must not change.
        var player = Obj("player");
        var movement = player.AddComponent<Movement>();
        player.AddComponent<CircleCollider2D>();
        player.AddComponent<SpriteRenderer>();
        movement.PlayerBack = Obj("PlayerBack", player.transform, false);
        movement.PlayerEyes = Obj("PlayerEyes", player.transform);
        movement.Camera = Obj("Main Camera");
        movement.GeneralDisplay = Text("GeneralDisplay");
        var hud = Obj("HUD");
        hud.AddComponent<OnGameFinish>();
        movement.DashSensor = Add<RectTransform>("DashSensor", hud.transform).gameObject;

        // found and hidden by Movement, then cloned as drops
        string[] xpNames = { "xp", "bigxp", "verybigxp" };
        // Worth by index: xp 1, bigxp 5, verybigxp 10; XpAI adds this value to the xp count when
        // collected.
        int[] worth = { 1, 5, 10 };
        for (int i = 0; i < 3; i++) Add<XpAI>(xpNames[i]).value = worth[i];
        // CoinAI derives from XpAI, so the coin is drawn in the same way, but its Collect goes to
        // the coins.
        Add<CoinAI>("coin1");

        var attacks = Add<AttackController>("AttackController");
        attacks.player = player;
        // With no pivot each weapon starts as an inactive root object; the number is its trigger
        // collider's radius.
        attacks.dagger = Weapon<DaggerAttackAI>("dagger", 0.4f, null);
        attacks.shot = Weapon<PowerShotAttackAI>("shot", 0.5f, null);
        attacks.pulse = Weapon<FirePulseAI>("pulse", 2.5f, null);
        attacks.LavaRain = Weapon<LavaRainAttackAI>("LavaRain", 0.3f, null);
        attacks.candy_explosion = Weapon<CandyBombAI>("candy explosion", 2.5f, null);
        attacks.candy = Obj("candy", null, false);
        attacks.candy_indicator = Obj("candy indicator", null, false);
        var orbs = new GameObject[3];
        // Orb n is an inactive container with n "orb" weapons spaced evenly on a circle of radius
        // 1.2: for n = 3 the angles 0, 120 and 240 degrees give (1.2, 0), (-0.6, 1.04) and (-0.6,
        // -1.04). The orbs themselves start active, so they show as soon as their container does.
        for (int n = 1; n <= 3; n++)
        {
            orbs[n - 1] = Obj("Orb" + n, null, false);
            for (int k = 0; k < n; k++)
                Weapon<BaseAttackAI>("orb", 0.5f, orbs[n - 1].transform).transform.localPosition = Quaternion.Euler(0, 0, 360f * k / n) * new Vector3(1.2f, 0, 0);
        }
        attacks.Orb1 = orbs[0]; attacks.Orb2 = orbs[1]; attacks.Orb3 = orbs[2];

        var black = Obj("BackgroundBlack", null, false);
        var chat = Obj("chat_manager", null, false);
        var buttons = Add<GameButtons>("GameButtons");
        // The same Pause button object is handed to Movement and to every upgrade card.
        var pause = Button("Pause", buttons.PauseGame, hud.transform);
        Button("Info", buttons.ToggleInfo, hud.transform);
        buttons.FullStats = Obj("FullStats", hud.transform, false);
        buttons.PauseAura = Obj("PauseAura", hud.transform, false);
        // Score and Quit sit under the inactive PauseAura, so show lists them only once the pause
        // aura is switched on.
        buttons.survived = Text("Score", buttons.PauseAura.transform);
        Button("Quit", buttons.CloseGame, buttons.PauseAura.transform);
        buttons.BackroundBlack = black;
        buttons.chat_manager = chat;
        // FullDisplay likewise stays hidden until FullStats is activated.
        movement.FullDisplay = Text("FullDisplay", buttons.FullStats.transform);

        var cards = new GameObject[3];
        var upgrades = new Upgrading[3];
        for (int n = 1; n <= 3; n++)
        {
            var card = cards[n - 1] = Obj("Upgrade" + n, null, false);
            // Each card is tagged with its own name, "Upgrade1" to "Upgrade3".
            card.tag = "Upgrade" + n;
            card.AddComponent<Animator>();
            var upgrade = upgrades[n - 1] = card.AddComponent<Upgrading>();
            // Clicking a card calls the Ugrade method of that card's own Upgrading.
            card.AddComponent<Button>().onClick.AddListener(upgrade.Ugrade);
            upgrade.UpTitle = Text(card.name + " title", card.transform);
            upgrade.UpDesc = Text(card.name + " description", card.transform);
            upgrade.UpExtra = Text(card.name + " extra", card.transform);
            upgrade.icon = Add<Image>(card.name + " icon", card.transform);
        }
        // A second pass is needed because every card needs all three cards and orbs, and cards 2
        // and 3 do not exist yet while card 1 is built.
        foreach (var upgrade in upgrades)
        {
            upgrade.Orb1 = orbs[0]; upgrade.Orb2 = orbs[1]; upgrade.Orb3 = orbs[2];
            upgrade.shot = attacks.shot; upgrade.rain = attacks.LavaRain; upgrade.pulse = attacks.pulse; upgrade.candybomb_exp = attacks.candy_explosion;
            upgrade.Upgrade1 = cards[0]; upgrade.Upgrade2 = cards[1]; upgrade.Upgrade3 = cards[2];
            upgrade.BackgroundBlack = black; upgrade.pause = pause;
        }
        movement.BaseAttack = orbs[0]; movement.Shot = attacks.shot; movement.rain = attacks.LavaRain;
        movement.Upgrade1 = cards[0]; movement.Upgrade2 = cards[1]; movement.Upgrade3 = cards[2];
        movement.BackgroundBlack = black; movement.pause = pause; movement.chat_manager = chat;

        var map = Obj("NdMapGenerator");
        map.AddComponent<Volume>();
        var generator = map.AddComponent<NdMapGenerator>();
        generator.player = player;
        generator.map = Add<SpriteRenderer>("map").gameObject;
        var prefabs = Obj("Prefabs", null, false);
        // Every public GameObject field of the generator still null, barrel and barrel2 included,
        // gets an empty object named after the field under the inactive Prefabs; this must run
        // before Loot, which works on barrel and barrel2, and keeps these objects out of Blanks,
        // which would put them under the HUD.
        foreach (FieldInfo f in typeof(NdMapGenerator).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(generator) == null))
            f.SetValue(generator, Obj(f.Name, prefabs.transform));
        Loot<BarrelAI>(generator.barrel, "LootBox");
        Loot<RareBarrelAI>(generator.barrel2, "BigLootBox");
        generator.Default_Particles = Particles("Default_Particles", null);
        generator.Snow_Particles = Particles("Snow_Particles", null);
        generator.Default_Particles.gameObject.AddComponent<OnLowQuality>();
        generator.Snow_Particles.gameObject.AddComponent<OnLowQuality>();

        var enemies = Add<EnemyManager>("EnemyManager");
        enemies.player = player;
        // Each enemy is an inactive root template with a tag; EnemyManager clones and activates
        // it.
        enemies.tofu = Enemy<TofuAI>("tofu", "SmallEnemy", player);
        enemies.bocolui = Enemy<BroccoliAI>("bocolui", "Enemy", player);
        enemies.carrot = Enemy<CarrotAI>("carrot", "BigEnemy", player);
        enemies.carrot.GetComponent<CarrotAI>().carrot_shield = Add<Animator>("shield", enemies.carrot.transform).gameObject;
        enemies.rice = Enemy<RiceAI>("rice", "Untagged", player);
        enemies.rice.GetComponent<RiceAI>().mine = Mine("mine");
        enemies.Ricky = Enemy<RickyAI>("Ricky", "Untagged", player);
        var ricky = enemies.Ricky.GetComponent<RickyAI>();
        // Ricky gets its own big_mine template and a reference to the rice template.
        ricky.mine = Mine("big_mine");
        ricky.rice = enemies.rice;
        // The health bar is nested in a bar frame under Ricky.
        ricky.hp_bar = Obj("health bar", Obj("bar frame", enemies.Ricky.transform).transform);
        enemies.aloe = Enemy<AloeAI>("aloe", "Untagged", player);
        enemies.aloe.transform.localScale = new Vector3(4.5f, 4.5f, 1);

        var icons = Add<IconManager>("IconManager");
        var row = Obj("Icons", hud.transform);
        // Five icon slots in a row under the HUD; only Icon0, the orb's, starts active.
        icons.Icons = Enumerable.Range(0, 5).Select(i => Add<Image>("Icon" + i, row.transform, i == 0)).ToArray();
        Add<EffectManager>("EffectManager");
        // The sound source is an inactive template that SoundFXManager clones for every clip.
        Add<SoundFXManager>("SoundFXManager").soundFXObject = Add<AudioSource>("SoundFXObject", null, false);
        Add<TimeManager>("TimeManager").TimeDisplay = Text("Timer", hud.transform);
        Add<DayNightCycleManager>("DayNightCycleManager").player = player;
        var aura = Add<DamageAura>("DamageAura");
        // One Aura object under the player is shared by Movement and DamageAura.
        movement.dmg_aura = aura.Aura = Add<SpriteRenderer>("Aura", player.transform).gameObject;
        var coins = Add<Animator>("Coins", hud.transform);
        coins.gameObject.AddComponent<Coins>();
        Text("CoinPopup", coins.transform).gameObject.AddComponent<CoinCollect>();
        // The game's placeholders go under the HUD; the menu scenes put theirs at the root.
        Blanks(hud.transform);
    }

    static GameObject Weapon<T>(string name, float radius, Transform pivot) where T : Component
    {
        // Under a pivot the weapon starts active so it shows with its container; at the root it
        // starts inactive.
        var weapon = Obj(name, pivot, pivot != null);
        weapon.AddComponent<T>();
        weapon.AddComponent<SpriteRenderer>();
        var collider = weapon.AddComponent<CircleCollider2D>();
        collider.isTrigger = true;
        collider.radius = radius;
        return weapon;
    }

    static void Loot<T>(GameObject box, string tag) where T : Component
    {
        box.tag = tag;
        box.AddComponent<T>();
        box.AddComponent<SpriteRenderer>();
        box.AddComponent<CircleCollider2D>();
    }

    static GameObject Enemy<T>(string name, string tag, GameObject player) where T : Component
    {
        var enemy = Obj(name, null, false);
        enemy.tag = tag;
        enemy.AddComponent<T>();
        enemy.AddComponent<MeleeFollow>().player = player;
        enemy.AddComponent<Rotation>().player = player;
        enemy.AddComponent<CircleCollider2D>();
        enemy.AddComponent<SpriteRenderer>();
        // Despawn time is 120 for every enemy and 15 for mines.
        enemy.AddComponent<Despawn>().time = 120;
        // The snow trail is an inactive particle child of each enemy template.
        enemy.AddComponent<EnemyTrail>().snow_trail = Particles("snow trail", enemy.transform);
        return enemy;
    }

    static GameObject Mine(string name)
    {
        var mine = Obj(name, null, false);
        mine.AddComponent<RiceMineAI>();
        mine.AddComponent<SpriteRenderer>();
        mine.AddComponent<CircleCollider2D>();
        mine.AddComponent<Despawn>().time = 15;
        return mine;
    }

    /// <summary>
    /// Particle objects always start inactive.
    /// </summary>
    static ParticleSystem Particles(string name, Transform parent) => Add<ParticleSystem>(name, parent, false);

    static BaseButtons Menu()
    {
        var menu = Add<BaseButtons>("Menu");
        Button("Back", menu.LoadMainScreen);
        return menu;
    }

    static void CoinsText()
    {
        var coins = Text("Coins");
        coins.gameObject.AddComponent<CoinsAmount>().coin_amount = coins;
    }

    static void Preview()
    {
        Add<Image>("Mallow").gameObject.AddComponent<MallowColor>();
        Add<Image>("Mallow face").gameObject.AddComponent<MallowFace>();
    }

    /// <summary>
    /// Main-menu buttons also get ButtonBehaviour, with multiplier 1.1 and time 0.1.
    /// </summary>
    static GameObject MenuButton(string name, UnityAction onClick)
    {
        var button = Button(name, onClick);
        var hover = button.AddComponent<ButtonBehaviour>();
        hover.multiplier = 1.1f;
        hover.Time = 0.1f;
        return button;
    }

    static GameObject Button(string name, UnityAction onClick, Transform parent = null)
    {
        var button = Obj(name, parent);
        button.AddComponent<Image>();
        button.AddComponent<Button>().onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Labels start empty, and show skips empty labels, so a label appears only after text is
    /// written into it.
    /// </summary>
    static TMP_Text Text(string name, Transform parent = null, string text = "")
    {
        var label = Add<TMP_Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// When T is RectTransform, the returned component is the RectTransform that replaced the
    /// object's Transform.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var o = new GameObject(name);
        // Parenting with worldPositionStays false keeps the new object's zero local position, so
        // it sits on its parent.
        if (parent != null) o.transform.SetParent(parent, false);
        // Activity is set after parenting; an active child of an inactive parent stays hidden in
        // the hierarchy.
        o.SetActive(active);
        return o;
    }

    // Every public field still unset: an inactive empty object, an object with the component that the
    // field's type names, or a blank asset.
    static void Blanks(Transform parent)
    {
        // Host.Objects is copied first because the loop creates new objects; scripts added by this
        // pass are not visited, so their own fields stay unset.
        foreach (MonoBehaviour script in Host.Objects.ToArray().SelectMany(o => o.GetComponents<MonoBehaviour>()))
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type type = f.FieldType;
                // Only fields of engine-object types are filled, so strings, numbers and arrays
                // such as IconManager.Icons keep their values; the cast makes the engine's ==
                // apply, so a destroyed object also counts as unset.
                if (!typeof(Object).IsAssignableFrom(type) || (Object)f.GetValue(script) != null) continue;
                if (type == typeof(GameObject)) f.SetValue(script, Obj(f.Name, parent, false));
                else if (typeof(Component).IsAssignableFrom(type)) f.SetValue(script, Obj(f.Name, parent).AddComponent(type));
                else f.SetValue(script, Activator.CreateInstance(type));
            }
    }
}
