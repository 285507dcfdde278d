/*
 * Runs the player in a Unity scene and keeps its stats in static fields that other scripts read
 * and change. FixedUpdate moves the character from input and makes the camera follow it. Update
 * draws the bars and stat text, checks for a level-up and checks for death. A level-up draws three
 * distinct random upgrades and then pauses time. Death saves stats and the high score, then either
 * plays a death scene or loads the main screen. Start must run before the static SpawnXP and
 * SpawnCoins, because it finds the pickup templates they clone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI; 
using TMPro;


public class Movement : MonoBehaviour
{

	/// <summary>
	/// XP needed for the next level. UpdateXp raises it using integer math.
	/// </summary>
	private int LevelThreshold = 10;
	/// <summary>
	/// Health added on each regen tick. RegenHealth raises it when the tick interval would fall
	/// below 0.02 seconds.
	/// </summary>
	public int regenmultiplier = 1;

	/// <summary>
	/// These are static, so other scripts share them. Start does not reset them, so their values
	/// carry into a new run unless something else resets them.
	/// </summary>
	public static float speed = 9f;                       // Speed
	public static float health = 100;                     // Health
	public static float maxhealth = 100;                  // Maximum health
	public static float critmultiplier = 1.4f;            // Critical multiplier
	/// <summary>
	/// A percentage. crit() compares it against a roll from 1 to 100.
	/// </summary>
	public static float critchance = 1f;                  // Critical chance
	public static float regen = 1.2f;                     // Bonus health regeneration
	/// <summary>
	/// Flat amount taken off each hit in TakeDamage. The result is floored at zero.
	/// </summary>
	public static float defence = 0f;                  	// Damage reduction
	public static float xprange = 1.5f;					// XP range
	public static float xpcount = 0f;					// XP level
	/// <summary>
	/// TakeDamage adds twice the damage dealt, capped at 100 per hit. It is zeroed on death.
	/// </summary>
	public static int Damage_aura = 0;					// Damage aura visible when getting attacked
	public static int LevelCounter  = 1;				//Level counter

	/// <summary>
	/// Names of enemy clones as matched in OnDeath_stats. Each entry pairs with the codename entry
	/// at the same index.
	/// </summary>
	private static string[] enemies = new string[] {"tofu(Clone)", "bocolui(Clone)", "carrot(Clone)", "rice(Clone)", "Ricky(Clone)", "mine(Clone)", "big_mine(Clone)", "aloe(Clone)", "aloe(Clone)(Clone)", "aloe(Clone)(Clone)(Clone)"};
	/// <summary>
	/// PlayerPrefs counter key for each enemies entry, by index. Several entries share a key, so
	/// those enemies add to one counter.
	/// </summary>
	private static string[] codename = new string[] {"TofuDeaths", "BrocDeaths", "CarrotDeaths", "RiceDeaths", "RickyDeaths", "RiceDeaths", "RickyDeaths", "AloeDeaths", "AloeDeaths", "AloeDeaths"};

	
	/// <summary>
	/// Templates that Start finds by name and deactivates. SpawnXP and SpawnCoins clone them.
	/// </summary>
	public static GameObject xp;
	public static GameObject bigxp;
	public static GameObject verybigxp;
	public static GameObject coins;
	public GameObject Camera;
	public GameObject PlayerBack;
	public GameObject PlayerEyes;
	public GameObject BaseAttack;
	public GameObject Shot;
	public GameObject rain;
	public GameObject XpFill;
	public GameObject HpBarfill;
	public GameObject pause;
	public GameObject XpUnFill;
	public GameObject HpBarUnfill;
	public GameObject DashSensor;
	public GameObject BackgroundBlack;
	public GameObject Upgrade1;
	public GameObject Upgrade2;
	public GameObject Upgrade3;
	public GameObject DashParticles;
	public GameObject chat_manager;

	public TMP_Text FullDisplay;
	public TMP_Text StatDisplay;
	public TMP_Text XpDisplay;
	public TMP_Text LevelDisplay;
	public TMP_Text FPSDisplay;
	public TMP_Text CoordsDisplay;
	public TMP_Text HpDisplay;
	public TMP_Text GeneralDisplay;
	public ParticleSystem health_warning;
	public GameObject dmg_aura;
	/// <summary>
	/// Bar position and scale saved in Start. DisplayBars scales the saved x values by the current
	/// ratio.
	/// </summary>
	private Vector3 XPPos;
	private Vector3 HPPos;
	private Vector3 HPScale;
	private Vector3 XPScale;

	private static Color aura;

	public static bool Is_dead;

	public bool DoHeal;

	public AudioClip LevelUP;
	/// <summary>
	/// Set in UpdateXp and blocks further level-ups. In this class only Start sets it back to
	/// false.
	/// </summary>
	public static bool IsUpgrading;

	/// <summary>
	/// Category and type picked by Shuffle for each of the three upgrade slots.
	/// </summary>
	public static int UpgradeCategory1 = 0;
	public static int UpgradeCategory2 = 0;
	public static int UpgradeCategory3 = 0;
	public static int UpgradeType1 = 0;
	public static int UpgradeType2 = 0;
	public static int UpgradeType3 = 0;
 	/// <summary>
 	/// Cap on owned attacks. At the cap, Shuffle stops offering new attacks and only offers
 	/// upgrades to owned ones.
 	/// </summary>
 	private static int max_attacks = 5;

	// Functions that run when spawning in //################################
    void Start()
    {
		IsUpgrading = false;
		Is_dead = false;
		LastAttacker = xp;
	    Crossfade.FadeIn();
		if(PlayerPrefs.GetFloat("damage_warning", 1) == 0) {
			Destroy(health_warning);
			Destroy(dmg_aura);
		}


		techspeed = speed;

		// GameObject.Find only returns active objects, so these templates must still be active in
		// the scene when this runs. After the lookup they are hidden so only clones appear.
		Upgrading.Reset_Abilities();
        xp = GameObject.Find("xp");
        bigxp = GameObject.Find("bigxp");
        verybigxp = GameObject.Find("verybigxp");
        coins = GameObject.Find("coin1");
        
        xp.SetActive(false);
        bigxp.SetActive(false);
        verybigxp.SetActive(false);
        coins.SetActive(false);

		XPPos = XpFill.transform.position;
		HPPos = HpBarfill.transform.position;
		HPScale = HpBarfill.transform.localScale;
		XPScale = XpFill.transform.localScale;

		// For showing FPS, Coords and Regen enabled //#####################
        StartCoroutine(FPS());
        // The coords preference at 0 removes the display. Otherwise a loop refreshes it.
        if (PlayerPrefs.GetFloat("coords", 0) == 0) Destroy(CoordsDisplay); 
        else StartCoroutine(Coords());
        StartCoroutine(RegenHealth());


		// Spawn away from buildings //####################
        int x = Random.Range(-30, 30);
        int y = Random.Range(-12, 12);
        Vector3 pos = new Vector3(x, y, 0);
        gameObject.transform.position = pos;
        NdMapGenerator.Decorations[x + NdMapGenerator.Dec_Eq, y + NdMapGenerator.Dec_Eq] = 1;
        NdMapGenerator.Decorations[x + 1 + NdMapGenerator.Dec_Eq, y + NdMapGenerator.Dec_Eq] = 1;
        NdMapGenerator.Decorations[x - 1 + NdMapGenerator.Dec_Eq, y + NdMapGenerator.Dec_Eq] = 1;
        NdMapGenerator.Decorations[x + NdMapGenerator.Dec_Eq, y - 1 + NdMapGenerator.Dec_Eq] = 1;
        NdMapGenerator.Decorations[x + NdMapGenerator.Dec_Eq, y + 1 + NdMapGenerator.Dec_Eq] = 1;

		
		// Solve bad player movement bug ##########################

        Rigidbody rb = GetComponent<Rigidbody>();
        // More solver iterations, continuous collision and interpolation make contacts steadier at
        // this movement speed.
        if (rb != null)
        {
            rb.solverIterations = 10; 
            rb.solverVelocityIterations = 10; 
            rb.collisionDetectionMode = CollisionDetectionMode.Continuous; 
            rb.interpolation = RigidbodyInterpolation.Interpolate;
        }
        Collider collider = GetComponent<Collider>();
        if (collider != null)
        {
            // Each Start creates a fresh material with fixed friction and slight bounce and
            // assigns it to the collider.
            PhysicMaterial pm = new PhysicMaterial();
            pm.dynamicFriction = 0.6f;
            pm.staticFriction = 0.6f;
            pm.bounciness = 0.2f;
            collider.material = pm;
        }
    }

    void Update() 
    {   
	    // Heal and xp bars ########################
		DisplayBars();
        StatsDisplay();
        UpdateXp();
        if(Is_dead) Damage_aura = 0;

        // Starting the process to dying ####################
        if(health <= 0 && !Is_dead) {
            health = 0;
            Is_dead = true;
			OnDeath_stats();
			SetHighScore();
			Damage_aura = 0;
            Crossfade.FadeOut();
			// With the death animation turned off, the main screen loads after the fade time
			// divided by animation_speed (default 3).
			if(PlayerPrefs.GetFloat("death_animation", 1) == 0) StartCoroutine(BaseButtons.Load("Main Screen", Crossfade.fade_in_time / PlayerPrefs.GetFloat("animation_speed",3f)));
			else StartCoroutine(DeathAnim());
			
        }
		// health_warning is null once Start destroyed it, so the warning toggle is skipped.
		if(health_warning == null) return;
		// Shows the warning at 20% of max health or less. For example, with max 100 it appears at
		// 20 or lower.
		if(health <= maxhealth / 5) health_warning.gameObject.SetActive(true);
		else health_warning.gameObject.SetActive(false);
    }

	// Method for a cool death animation ######################
	IEnumerator DeathAnim() {
		// Waits for the fade-out, then puts a copy of the last attacker under the player for the
		// death scene.
		yield return new WaitForSeconds(Crossfade.fade_in_time / PlayerPrefs.GetFloat("animation_speed",3f));
		if(LastAttacker != null) GameObject.Instantiate(LastAttacker, LastAttacker.transform.position, LastAttacker.transform.rotation).transform.parent = this.gameObject.transform; 
		if(LastAttacker != null) {
			// Strips the last 7 characters, the length of "(Clone)". For example,
			// "aloe(Clone)(Clone)" becomes "aloe(Clone)" and is shown as "medium aloe".
			string text = LastAttacker.name.Substring(0, LastAttacker.name.Length-7);
			if(text == "bocolui") text = "broccoli";
			if(text == "aloe") text = "big aloe";
			if(text == "aloe(Clone)") text = "medium aloe"; 
			if(text == "aloe(Clone)(Clone)") text = "small aloe"; 
			// Wave count minus one gives the waves that were completed.
			GeneralDisplay.SetText("You died to "+text + "! Better luck next time.\nSurvived for: " + ((EnemyManager.waves-1).ToString()) + " waves"); 
		}
		else GeneralDisplay.SetText("You died! Better luck next time.\nSurvived for: " + ((EnemyManager.waves-1).ToString()) + " waves");


		Vector3 scl = GeneralDisplay.transform.localScale;
		scl.x *= 1.15f; scl.y *= 1.15f;
		GeneralDisplay.transform.localScale = scl;
		// Moves the player and camera to a fixed spot for the death scene. The camera sits 1.5
		// units above the player and in front of it on z. CameraMove does not override this while
		// Is_dead is set.
		Vector3 pos = this.gameObject.transform.position; pos.y = -349.5f; pos.z = 2; pos.x = 0; 
		this.gameObject.transform.position = pos; 
		pos.y = -348; pos.z = 0; 
		Camera.transform.position = pos; 
		Crossfade.FadeIn();
		// Holds the death message for 7.5 seconds before fading out and loading the main screen.
		yield return new WaitForSeconds(7.5f);
		Crossfade.FadeOut();
		StartCoroutine(BaseButtons.Load("Main Screen", Crossfade.fade_in_time / PlayerPrefs.GetFloat("animation_speed",3f)));
	}


	// Save deaths  ##################################
	public static void OnDeath_stats() {
		// Adds completed waves, floored at 0, to the lifetime total. The loop counts the death for
		// the first matching enemy name only. A name with no match adds nothing.
		PlayerPrefs.SetInt("waves_passed", PlayerPrefs.GetInt("waves_passed", 0) + Mathf.Max(EnemyManager.waves - 1, 0));
		if(LastAttacker != null) {
		string text = LastAttacker.name; 
			for(int i = 0; i < enemies.Length; i++) if(text == enemies[i]) {
				PlayerPrefs.SetInt(codename[i], PlayerPrefs.GetInt(codename[i]) + 1); 
				break;
			}		
		}
	}


	//Save highscore ##################################
	public static void SetHighScore() {
		int score = PlayerPrefs.GetInt("highscore");
		int time = PlayerPrefs.GetInt("hightime");
		// More completed waves sets a new record. With equal waves, a larger ActualTime replaces
		// the stored time. The values are written back either way and then saved.
		if(EnemyManager.waves - 1 > score) {
			score = EnemyManager.waves - 1;
			time = TimeManager.ActualTime;
		}
		else if(EnemyManager.waves - 1 == score && TimeManager.ActualTime > time) {
			score = EnemyManager.waves - 1;
			time = TimeManager.ActualTime;
		}
		PlayerPrefs.SetInt("highscore", score);
		PlayerPrefs.SetInt("hightime", time);
		PlayerData.save_data();
	}


	// Running physics stuff 
    void FixedUpdate()
    {
		// Movement stops while the chat object is active or after death. CameraMove is still
		// called, but it does nothing once Is_dead is set.
		if(!chat_manager.activeSelf && !Is_dead) CharacterMove();
		CameraMove();
    }


	// Upgrades shuffle ($ _ $) ############################
	public static void Shuffle(int type){  
	                              
		// Rejection sampling: it draws a category, then a type, and loops until the pair is under
		// its cap. The loop only exits on an accepted pick, so at least one reachable pick must
		// remain under its cap.
		int category, Uptype = 0;

		while(true) {
            // prob runs from 1 to 100. Up to 15 gives category 1 and up to 20 gives category 6.
            // Category 2 covers the next part*13. For example, with AttackNumber 1 the part is 5,
            // so rolls up to 85 give category 2. With AttackNumber 5, only rolls up to 33 do.
            float prob = Random.Range(1.0f,100.0f);
            float part = 6 - IconManager.AttackNumber;
			if(prob <= 15f) category = 1;
			else if(prob <= 20f) category = 6;
			else if(prob <= 20f + part * 13f) category = 2;
			else if(IconManager.AttackNumber < max_attacks) {
				int idx = Random.Range(0, IconManager.Attack_idx.Length);
				category = IconManager.Attack_idx[idx];
			}
			else {
				// Integer Range excludes its max, so this picks AttacksList entries 1 through
				// AttackNumber, which are the owned attacks.
				int idx = Random.Range(1, IconManager.AttackNumber+1);
				category = IconManager.AttacksList[idx];
			}

			// For attack categories 3, 4, 5, 7 and 8, type 1 is only offered while upg[c,1] is 0.
			// Once owned, only the higher types are drawn. Integer ranges exclude the top value,
			// so category 1 draws types 1 to 7.
			if(category == 1) { Uptype = Random.Range(1, 8); }
			else if(category == 2) { Uptype = Random.Range(1, 5); }
			else if(category == 3) { if(Upgrading.upg[3,1] == 0) Uptype = 1; else Uptype = Random.Range(2, 6); } 
			else if(category == 4) { if(Upgrading.upg[4,1] == 0) Uptype = 1; else Uptype = Random.Range(2, 6); } 
			else if(category == 5) { if(Upgrading.upg[5,1] == 0) Uptype = 1; else Uptype = Random.Range(2, 5); } 
			else if(category == 6) { Uptype = Random.Range(1, 3); } 
			else if(category == 7) { if(Upgrading.upg[7,1] == 0) Uptype = 1; else Uptype = Random.Range(2, 6); } 
			else if(category == 8) { if(Upgrading.upg[8,1] == 0) Uptype = 1; else Uptype = Random.Range(2, 6); } 

			// Each category accepts a type only below its per-type cap. Type 1 of an attack is
			// also refused once owned or when the attack slots are full. A category outside 1 to 8
			// matches nothing and is redrawn.
			if(category == 1 
				&& !(Uptype == 4 && Upgrading.upg[1,4] >= 14) 
				&& !(Uptype == 5 && Upgrading.upg[1,5] >= 12) 
				&& !(Uptype == 7 && Upgrading.upg[1,7] >= 10))
			break;
			else if(category == 2 
				&& !(Uptype == 1 && Upgrading.upg[2,1] >= 5) 
				&& !(Uptype == 2 && Upgrading.upg[2,2] >= 4) 
				&& !(Uptype == 3 && Upgrading.upg[2,3] >= 3) 
				&& !(Uptype == 4 && Upgrading.upg[2,4] >= 2)) 
			break;
			else if(category == 3 
				&& !(Uptype == 1 && (Upgrading.upg[3,1] >= 1 || IconManager.AttackNumber >= max_attacks)) 
				&& !(Uptype == 2 && Upgrading.upg[3,2] >= 4) 
				&& !(Uptype == 3 && Upgrading.upg[3,3] >= 2) 
				&& !(Uptype == 4 && Upgrading.upg[3,4] >= 4) 
				&& !(Uptype == 5 && Upgrading.upg[3,5] >= 4)) 
			break;
			
			else if(category == 4 
				&& !(Uptype == 1 && (Upgrading.upg[4,1] >= 1 || Upgrading.upg[4,1] >= 1 || IconManager.AttackNumber >= max_attacks)) 
				&& !(Uptype == 2 && Upgrading.upg[4,2] >= 3) 
				&& !(Uptype == 3 && Upgrading.upg[4,3] >= 5) 
				&& !(Uptype == 4 && Upgrading.upg[4,4] >= 3) 
				&& !(Uptype == 5 && Upgrading.upg[4,5] >= 3)) 
			break;
			else if(category == 5 
				&& !(Uptype == 1 && (Upgrading.upg[5,1] >= 1 || IconManager.AttackNumber >= max_attacks))
				&& !(Uptype == 2 && Upgrading.upg[5,2] >= 4) 
				&& !(Uptype == 3 && Upgrading.upg[5,3] >= 6) 
				&& !(Uptype == 4 && Upgrading.upg[5,4] >= 4)) 
			break;

			else if(category == 6 
				&& !(Uptype == 1 && Upgrading.upg[6,1] >= 3) 
				&& !(Uptype == 2 && Upgrading.upg[6,2] >= 3)) 
			break;

			else if(category == 7 
				&& !(Uptype == 1 && (Upgrading.upg[7,1] >= 1 || IconManager.AttackNumber >= max_attacks))
				&& !(Uptype == 2 && Upgrading.upg[7,2] >= 4) 
				&& !(Uptype == 3 && Upgrading.upg[7,3] >= 4) 
				&& !(Uptype == 4 && Upgrading.upg[7,4] >= 3) 
				&& !(Uptype == 5 && Upgrading.upg[7,5] >= 3)) 
			break;
			else if(category == 8 
				&& !(Uptype == 1 && (Upgrading.upg[8,1] >= 1 || IconManager.AttackNumber >= max_attacks)) 
				&& !(Uptype == 2 && Upgrading.upg[8,2] >= 5) 
				&& !(Uptype == 3 && Upgrading.upg[8,3] >= 4) 
				&& !(Uptype == 4 && Upgrading.upg[8,4] >= 3) 
				&& !(Uptype == 5 && Upgrading.upg[8,5] >= 2)) 
			break;
		}

		// Writes the pick to the requested slot. Any other type value discards it.
		if(type == 1) {
			UpgradeCategory1 = category;
			UpgradeType1 = Uptype;
		}
		else if(type == 2) {
			UpgradeCategory2 = category;
			UpgradeType2 = Uptype;
		}		
		else if(type == 3) {
			UpgradeCategory3 = category;
			UpgradeType3 = Uptype;
		}
   	}


	// Upgrades presentation ##################################
	public IEnumerator StartShuffle() {
		// The player cannot be hit while choosing. All three slots are redrawn until no two share
		// both category and type.
		can_get_attacked = false;
		Shuffle(1);
		Shuffle(2);
		Shuffle(3);
		while((UpgradeCategory1 == UpgradeCategory2 && UpgradeType1 == UpgradeType2) || (UpgradeCategory2 == UpgradeCategory3 && UpgradeType2 == UpgradeType3) || (UpgradeCategory3 == UpgradeCategory1 && UpgradeType3 == UpgradeType1)) {
			Shuffle(1);
			Shuffle(2);
			Shuffle(3);
		}

		// WaitForSeconds uses scaled time, so timeScale is set to 0 only after these staggered
		// reveals. Setting it earlier would stop the waits from ever finishing.
		yield return new WaitForSeconds(0.001f);
		BackgroundBlack.SetActive(true);
		pause.SetActive(false);

		Upgrade3.SetActive(true);
		yield return new WaitForSeconds(0.045f);
		Upgrade2.SetActive(true);
		yield return new WaitForSeconds(0.045f);
		Upgrade1.SetActive(true);


		Time.timeScale = 0;
	}

	//Xp upgrades logic ##################################
	public void UpdateXp()
	{
		// At most one level-up happens per frame, and none while a choice is open. Leftover XP
		// carries over.
		if(xpcount >= LevelThreshold && !IsUpgrading)
		{
			IsUpgrading = true;
			xpcount -= LevelThreshold;
			// Integer math: 10 + 10*10/100 gives 11, and 204 + 204*8/100 gives 220. Growth shrinks
			// as the threshold rises and reaches zero once threshold/102 equals 10.
			LevelThreshold += LevelThreshold  * (10 - (LevelThreshold / 102)) / 100;  
			LevelCounter++;
			SoundFXManager.instance.PlaySoundFXClip(LevelUP, transform, 0.6f);

			StartCoroutine(StartShuffle());

			// Resets techspeed, which ends any dash speed boost.
			techspeed = speed;
		}
	}

	//Display stats (TopLeft) ########################
	private void StatsDisplay() {		

		FullDisplay.SetText("Candy Bomb Damage: " + (AttackController.CandyBombDamage).ToString() + "\nCandy Bomb Cooldown: " + (AttackController.CandyBombCooldown).ToString()
			+ "\nCandy Bomb Drops: " + (AttackController.CandyBombDrops).ToString() + "\n\nFire Pulse Size: " + (AttackController.FirePulseTime).ToString()
			+ "\nFire Pulse Damage: " + (AttackController.FirePulseDamage).ToString() + "\nFire Pulse Cooldown: " + (AttackController.FirePulseCD).ToString() 
			+ "\nFire Pulse Amount: " + (AttackController.FirePulseAmount).ToString() + "\n\nRain Size: " + (rain.transform.localScale.x).ToString() 
			+ "\nRain Intensity: " + ((AttackController.RainPower * 10).ToString()) + "drops/s" + "\nRain speed: " + (AttackController.RainSpeed).ToString() + "m/s" 
			+ "\nRain damage: " + (AttackController.RainDamage).ToString() + "\n\nShot size: " + (Shot.transform.localScale.x).ToString()
			+ "\nShot Cooldown: " + (AttackController.ShotCooldown).ToString() + "s" + "\nShot Amount: " + (AttackController.ShotAmount).ToString() + "\nShot Damage: " + (AttackController.ShotDamage).ToString()
			+ "\n\nDagger Directions: " + (AttackController.DaggerDirection).ToString() + "\nDagger Pulses: " + (AttackController.DaggerAmount).ToString() + "\nDagger Cooldown: " + (decimal.Round((decimal)AttackController.DaggerCooldown, 2)).ToString()
			+ "s" + "\nDagger Damage: " + (decimal.Round((decimal)AttackController.DaggerDamage, 2)).ToString()
			+ "\n\nOrb Count: " + ((Upgrading.upg[2, 4] + 1) .ToString()) + "\nOrb Speed: " + (decimal.Round((decimal)AttackController.OrbitSpeed, 2)).ToString() 
			+ "m/s" + "\nOrb Size: " + (decimal.Round((decimal)BaseAttack.transform.localScale.x, 2)).ToString() + "\nOrb Damage: " + AttackController.OrbitDamage + "\n");

		// The shown speed includes the slow and stun factors, rounded to two decimals.
		StatDisplay.SetText("Speed: " + (decimal.Round((decimal)speed * (decimal)slow * (decimal)stun, 2)).ToString() + "m/s" + "\n\nRegen: " + regen.ToString() + "hp/s" +
			"\n\nMax Health: " + (maxhealth).ToString() + "hp" + "\n\nCrit Chance : " + (decimal.Round((decimal)critchance, 2)).ToString() + "%" +
			"\n\nCrit Multiplier : " + (decimal.Round((decimal)critmultiplier, 2)).ToString() + "x" + "\n\nDefence: " + (defence).ToString() + "\n\nMagnetism: " + (xprange).ToString() + " m");

		XpDisplay.SetText("Xp: " + (xpcount).ToString() + "/" + (LevelThreshold).ToString());
		HpDisplay.SetText((health).ToString());

		LevelDisplay.SetText((LevelCounter).ToString());
		// The level font shrinks for three- and four-digit levels. Nothing in this class restores
		// the larger size.
		if(LevelCounter >= 1000) LevelDisplay.fontSize = 15; 
		else if(LevelCounter >= 100) LevelDisplay.fontSize = 18; 

		// Dash particles are shown only while a dash is available.
		if(DoDash) { DashParticles.SetActive(false); }
		else { DashParticles.SetActive(true); }
		
	}

    // Move the character + bunch of dash logic ##########################
	private void CharacterMove()
	{
		float x = Input.GetAxis("Horizontal");
        float y = Input.GetAxis("Vertical");

        // Slowness sets a 0.75 factor and stun sets 0, which freezes movement.
        if(EffectManager.Slowness_time > 0) slow = 0.75f;
   		else slow = 1f;

        if(EffectManager.Stun_time > 0) stun = 0f;
   		else stun = 1;
        if(Input.GetKeyDown(KeyCode.Space) && !DoDash) {
			DoDash = true;
   		    // The slow and stun factors go into techspeed and are applied again in Translate. For
   		    // example, a slowed dash gives 9*2*0.75 = 13.5, then times 0.75 = 10.125 m/s.
   		    techspeed = speed * DashSpeed * slow * stun;
   		    StartCoroutine(StopDash());
   		}

   		// Shows the back sprite while moving up and the eyes otherwise.
   		if(y > 0) {
   			PlayerBack.SetActive(true);
   			PlayerEyes.SetActive(false);
   		}
   		else {
   			PlayerBack.SetActive(false);
   			PlayerEyes.SetActive(true);
   		}
        
        movement = new Vector3(x, y, 0); 
        
		// Only input with length 1 or more is normalized. Diagonal (1,1) becomes length 1, while
		// partial analog input keeps its lower speed.
		if (movement.magnitude >= 1) {
			movement.Normalize(); 
		}
        // Runs from FixedUpdate, where Time.deltaTime returns the fixed step.
        transform.Translate(movement * techspeed * Time.deltaTime * slow * stun); 
	}

	private void CameraMove() {
		Vector3 pos = gameObject.transform.position;
		if(!Is_dead) {
			// Clamps the camera target to the map bounds while the player moves freely. The camera
			// is pulled back to z -5.
			if(pos.y > 75) pos.y = 75;
			if(pos.y < -75.75) pos.y = -75.75f;
			if(pos.x > 189.75) pos.x = 189.75f;
			if(pos.x < -190.75) pos.x = -190.75f;
			pos.z = -5;
			Camera.transform.position = pos;
		}
	}

	IEnumerator StopDash() {
		// The dash lasts DashDuration. The cooldown only starts after it ends, so with the
		// defaults a new dash is possible 3.2 seconds after the last.
		yield return new WaitForSeconds(DashDuration);
		techspeed = speed;
		float time = DashCooldown;
		while(time > 0f) {
			RectTransform rt = DashSensor.GetComponent<RectTransform>();
			Vector2 size = rt.sizeDelta; 
			// The sensor width fills from 0 to 45 over the cooldown. For example, with 1.5 of 3
			// seconds left the width is 22.5.
			size.x = 45f - time / DashCooldown * 45f;
			rt.sizeDelta = size;
			float cur_time = Time.deltaTime;
			yield return new WaitForSeconds(cur_time);
			time -= cur_time;
		}
		// Clearing this lets CharacterMove start the next dash.
		DoDash = false;
	}

	//Display xp and hp bars ##############################
	private void DisplayBars() {
		Vector3 localScale = XpFill.transform.localScale;
		// Ratios are capped at 1 so the bars never grow past their saved scale. For example,
		// health 50 of 100 draws a half-width bar.
		localScale.x = System.Math.Min(1.0f, (xpcount/LevelThreshold))*XPScale.x;
		XpFill.transform.localScale = localScale;

		localScale = HpBarfill.transform.localScale;
		localScale.x = System.Math.Min(1.0f, (health/maxhealth))*HPScale.x;
		HpBarfill.transform.localScale = localScale;
	}

	// Take damage ##########################################
	public static IEnumerator DamageTaken(GameObject victim) {
		// Flashes the victim's alpha to 0.6 and back twice, 0.1 seconds apart. The null checks
		// stop the flashing if the victim is destroyed between waits.
		Renderer tmp = victim.GetComponent<Renderer>();
		if(tmp != null)
		{
			Color VictimColor = tmp.material.color;
			for (int i = 1; i <= 2; i++)
			{
				if(tmp == null) break;
				VictimColor.a = 0.6f;
				tmp.material.color = VictimColor;
				yield return new WaitForSeconds(.1f);
				if(tmp == null) break;
				VictimColor.a = 1.0f;
				tmp.material.color = VictimColor;
				yield return new WaitForSeconds(.1f);	
			}
		}        
	}
	public static IEnumerator SpawnXP(int amount, Vector3 pos) { 
		// Splits the amount into pickups worth 10, 5 and 1. For example, 27 gives two very big,
		// one big and two small pickups, each placed within 1 unit of pos.
		int val10 = amount / 10;
		amount %= 10;
		int val5 = amount / 5;
		amount %= 5;
		int val1 = amount; 
		for(int i = 1; i <= val10; i++)
		{		
			float px = UnityEngine.Random.Range(-1f, 1.0f);
			float py = UnityEngine.Random.Range(-1f, 1.0f);
			GameObject tmp;
			tmp = GameObject.Instantiate(verybigxp, new Vector3(pos.x + px, pos.y + py, -0.6f), verybigxp.transform.rotation);
			tmp.SetActive(true); 
		}
		for(int i = 1; i <= val5; i++)
		{		
			float px = UnityEngine.Random.Range(-1f, 1.0f);
			float py = UnityEngine.Random.Range(-1f, 1.0f);
			GameObject tmp;
			tmp = GameObject.Instantiate(bigxp, new Vector3(pos.x + px, pos.y + py, -0.6f), bigxp.transform.rotation);
			tmp.SetActive(true); 
		}
		for(int i = 1; i <= val1; i++)
		{		
			float px = UnityEngine.Random.Range(-1f, 1.0f);
			float py = UnityEngine.Random.Range(-1f, 1.0f);
			GameObject tmp;
			tmp = GameObject.Instantiate(xp, new Vector3(pos.x + px, pos.y + py, -0.6f), xp.transform.rotation);
			tmp.SetActive(true); 
		}
		yield return null;  
	}

	// Spawn coins ######################################
	public static IEnumerator SpawnCoins(int val, Vector3 pos)
	{
		float px = UnityEngine.Random.Range(-0.2f, 0.2f);
		float py = UnityEngine.Random.Range(-0.2f, 0.2f);
		GameObject tmp;
		// Spawns one coin near pos. The CoinAI on the clone carries the value.
		tmp = GameObject.Instantiate(coins, new Vector3(pos.x + px, pos.y + py, -0.6f), coins.transform.rotation);
		tmp.SetActive(true);
		tmp.GetComponent<CoinAI>().value = val;
		yield return null;
	}

	/// <summary>
	/// Cleared by StartShuffle. TakeDamage ignores hits while it is false.
	/// </summary>
	public static bool can_get_attacked = true;

	// Regen health ######################################
	public IEnumerator RegenHealth() {
		if(!Is_dead) {
			// A tick only adds health while below max, so one tick can overshoot max by up to
			// regenmultiplier. DisplayBars caps the bar.
			if(health < maxhealth && health > 0) health += regenmultiplier;
			// The wait is (1/regen)*regenmultiplier. With regen 1.2 and a multiplier of 1, one
			// point is added every 0.833 seconds.
			yield return new WaitForSeconds(1/regen*regenmultiplier);
			// With a very high regen, for example 60, the interval of 0.0167 is below 0.02, so the
			// multiplier goes to 2. That doubles both the amount and the wait.
			if(1/regen*regenmultiplier < 0.02f) regenmultiplier++;
			// The coroutine restarts itself for the next tick. The chain ends at 0 health or on
			// death.
			if(health > 0) StartCoroutine(RegenHealth());
		}
	}

	// Crit chance calculator ########################################
	public static float crit() {
		// The integer roll runs from 1 to 100, so critchance is a percentage. With the default of
		// 1, one roll in a hundred crits.
		if(UnityEngine.Random.Range(1, 101) <= critchance) return critmultiplier;
		return 1f;
	}

	//Handle damage taken (Calculate defence) #######################
	public static void TakeDamage(float dmg, GameObject attacker) {
		// Hits are ignored while choosing an upgrade or after death. For example, 10 damage with 3
		// defence deals 7 and adds 14 to the aura. The cast to int truncates fractional damage.
		if(can_get_attacked && !Is_dead) {
			float cur_damage = Mathf.Max(0, dmg - defence);
			LastAttacker = attacker;
			health -= cur_damage;
			Damage_aura += System.Math.Min(2*(int)cur_damage, 100);
		}
	}

	// FPS Checker #######################################################
	IEnumerator FPS()
	{	float time = 1f;
		// Low quality refreshes less often. The wait uses scaled time, so the display stops
		// updating while time is paused.
		if(NewGameButtons.LowQuality) time += 0.2f;
		while(true) 
		{
			// This is the rate for the current frame only, not an average.
			count = 1.0f / Time.unscaledDeltaTime;
			FPSDisplay.SetText(decimal.Round((decimal)count, 0).ToString() + " fps");
			yield return new WaitForSeconds(time);
		}
	}

	// Coordinates for debugging ############################################
	IEnumerator Coords()
	{
		while(true)
		{
			// Rounds the position to whole units every 0.1 seconds.
			CoordsDisplay.SetText("X: " + decimal.Round((decimal)gameObject.transform.position.x, 0).ToString() + "  Y: " + decimal.Round((decimal)gameObject.transform.position.y, 0).ToString());
			yield return new WaitForSeconds(0.1f);
		}
	}

	//////////////////////////////////////////////////////////////////////
	private Vector3 movement;               // Parameter used for xy movement
	private float count;                    // FPS number
	/// <summary>
	/// Set by TakeDamage. The death handlers read it, and its name is matched against enemies.
	/// </summary>
	public static GameObject LastAttacker;  // Who hit the player last?
	// Dashing variables
	public static float DashCooldown	    = 3f;
	public static float DashSpeed		  	= 2.0f;
	public static float DashDuration	  	= 0.2f;
    /// <summary>
    /// The speed used by Translate. It equals speed, except during a dash.
    /// </summary>
    public float techspeed;                 // Speed with dashing ON
                           // Check if the player has just dahsed
    public bool DoDash;
    /// <summary>
    /// Set on each CharacterMove call. Until the first call they are 0, so StatsDisplay shows a
    /// speed of 0.
    /// </summary>
    public float slow;
    public float stun;
    //////////////////////////////////////////////////////////////////////
}
