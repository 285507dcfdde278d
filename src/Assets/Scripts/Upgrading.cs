/*
 * Drives one upgrade card in a three-card level-up choice. Each frame the card finds its slot from
 * its tag, copies that slot's category and type numbers from Movement, and fills in its title,
 * description, badge and icon to match. When the card is picked, Ugrade applies the matching stat
 * change to static fields on Movement, AttackController, XpAI and IconManager, counts the pick in
 * the shared upg table, then resumes play and hides all three cards. ShowText and the Upgrade*
 * methods use the same category and type numbering, so a new upgrade needs a branch in both.
 * Reset_Abilities is static and puts all those shared statics back to their starting values.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Upgrading : MonoBehaviour
{
     
    /// <summary>
    /// Pick counter shared by every card, indexed [category, type]. Categories run 1–8 and types
    /// 1–7 here, so 105 leaves ample room. Being static, it outlives scene loads and is zeroed only
    /// through MakeArrayZero.
    /// </summary>
    public static int[,] upg = new int[105,105];
    /// <summary>
    /// The orb size upgrade reads Orb1's scale and writes it to all three orbs, so Orb2 and Orb3
    /// end up matching Orb1.
    /// </summary>
    public GameObject Orb1;
    public GameObject Orb2;
    public GameObject Orb3;
    public GameObject Upgrade;
    /// <summary>
    /// These objects are resized in place by their size upgrades, which change only x and y.
    /// </summary>
    public GameObject shot;
    public GameObject rain;
    public GameObject pulse;
    public GameObject candybomb_exp;
    /// <summary>
    /// All three cards are deactivated after any one is chosen, which closes the whole choice.
    /// </summary>
    public GameObject Upgrade1;
    public GameObject Upgrade2;
    public GameObject Upgrade3;
    public TMP_Text UpTitle;
    public TMP_Text UpDesc;
    public TMP_Text UpExtra;
    public Image icon;

    /// <summary>
    /// Refreshed from Movement every frame in Update. If the object has none of the three tags,
    /// these keep their Inspector or previous values.
    /// </summary>
    public int UpgradeCategory;
    public int UpgradeType;
    Animator animator;
    /// <summary>
    /// Both are toggled in Ugrade when play resumes: the dark backdrop is hidden and the pause
    /// object is shown again.
    /// </summary>
    public GameObject BackgroundBlack;
    public GameObject pause;

    /// <summary>
    /// ShowText picks the card icon by category from these sprites. Category 1 uses base_s and
    /// category 6 uses dash.
    /// </summary>
    public Sprite orb_icon;
    public Sprite dagger_icon;
    public Sprite shot_icon;
    public Sprite ring_icon;
    public Sprite rain_icon;
    public Sprite candy_icon;
    public Sprite base_s;
    public Sprite dash;
    // Start is called before the first frame update
    void Start()
    {
        // Animator is also fetched in OnEnable. That is needed because Unity calls OnEnable before
        // Start, so on the first enable Start has not run yet.
        animator = GetComponent<Animator>();
    }
    void OnEnable()
    {
        animator = GetComponent<Animator>();
        // Replays the card's entry animation every time the card is re-enabled for a new choice.
        animator.Play("Card_show");
    }

    public static void MakeArrayZero()
    {
        // Both bounds are hard-coded to 105 to match the array's declared dimensions. They must
        // change together.
        for (int i=0;i<105;i++){
            for (int j=0;j<105;j++){
                upg[i,j]=0;
            }
        }
    }

    public static void Reset_Abilities()
    {
        // Each value here is the starting value for a run. The upgrade methods add to or subtract
        // from these, so they set the scale for every step, e.g. DashSpeed 2 plus 0.2 per pick is
        // 10% of this base.
        Movement.speed = 9;
        Movement.health = 100f;
        Movement.maxhealth = 100f;
        Movement.critmultiplier = 1.4f;
        Movement.critchance = 1f;
        Movement.regen = 1.2f;
        Movement.defence = 0f;
        Movement.xprange = 1.5f;
        XpAI.xpspeed = 10f;

        // Pick counts are cleared along with the stats, so counts from an earlier run do not carry
        // into this one.
        MakeArrayZero();
        // Array.Clear resets every element of the shared Decorations array to its type's default
        // value.
        System.Array.Clear(NdMapGenerator.Decorations, 0, NdMapGenerator.Decorations.Length);
        
        
        //dagger
        AttackController.DaggerDirection = 0;
        // A level of 0 appears to be the locked state for each unlockable attack; the matching
        // UNLOCK upgrade raises it to 1.
        AttackController.DaggerLevel = 0;
        AttackController.DaggerDamage = 3f;
        AttackController.DaggerAmount = 3f;
        AttackController.DaggerCooldown = 2.5f;
        AttackController.DaggerSpeed = 18f;

        //orb
        AttackController.OrbitDamage = 8f;
        AttackController.OrbitSpeed = 4f;

        //shot
        AttackController.ShotLevel = 0;
        AttackController.ShotDamage = 28f;
        AttackController.ShotAmount = 1f;
        AttackController.ShotCooldown = 8f;
        AttackController.ShotSpeed = 22f;

        //rain
        AttackController.RainLevel = 0;
        AttackController.RainDamage = 0.6f;
        AttackController.RainSpeed = 15f;
        AttackController.RainPower = 4f;
        
        //active
        Movement.DashCooldown = 3f;
        Movement.DashSpeed = 2f;
        Movement.DashDuration = 0.2f;

        //pulses
        AttackController.PulseLevel = 0;
        AttackController.FirePulseDamage = 10f;
        AttackController.FirePulseCD = 4f;
        AttackController.FirePulseAmount = 1f;
        AttackController.FirePulseTime = 0.3f;

        //candybomb
        AttackController.CandyBombLevel = 0;
        AttackController.CandyBombDamage = 20f;
        AttackController.CandyBombCooldown = 4f;
        AttackController.CandyBombDrops = 1f;


        //time manger
        TimeManager.time = 0.5f;

        //enemy manager
        EnemyManager.waves = 0;


        DayNightCycleManager.time = true;

        // Zeroing every slot clears the icons recorded by earlier unlocks, since each unlock
        // writes its category number into this list.
        for(int i=0;i<IconManager.AttacksList.Length;i++){
            IconManager.AttacksList[i] = 0;
        }  
        Movement.xpcount = 0f;
        Movement.LevelCounter = 1;
        // Unlocks write to AttacksList at this index and never advance it here, so this starting
        // value decides which slot the next unlock fills.
        IconManager.AttackNumber = 1;

        Movement.Is_dead = false;
        Movement.Damage_aura= 0;

    }

    // Update is called once per frame
    public void Update()
    {
        // The tag ties this card to one of the three category/type pairs held on Movement. It is
        // re-read every frame, so a new roll shows up without re-enabling the card.
        if(this.gameObject.CompareTag("Upgrade1")){
            UpgradeCategory = Movement.UpgradeCategory1;
            UpgradeType = Movement.UpgradeType1;
        }
        else if(this.gameObject.CompareTag("Upgrade2")){
            UpgradeCategory = Movement.UpgradeCategory2;
            UpgradeType = Movement.UpgradeType2;
        }
        else if(this.gameObject.CompareTag("Upgrade3")){
            UpgradeCategory = Movement.UpgradeCategory3;
            UpgradeType = Movement.UpgradeType3;
        }

        // Texts are rebuilt every frame rather than only when the values change.
        ShowText();
    }

    public void ShowText(){
        // Cleared first so the "New !" badge appears only for unlock types. If the category
        // matches no branch, only this reset happens and the title, text and icon stay as they
        // were.
        UpExtra.SetText("",true);
        if(UpgradeCategory == 1){
            // icon is already an Image; GetComponent looks up the Image on the same GameObject.
            icon.GetComponent<Image>().sprite = base_s;
            if(UpgradeType == 1){
                UpTitle.SetText("Max Health",true);
                UpDesc.SetText("Increases your health by 20hp",true);
            }
            else if(UpgradeType == 2){
                UpTitle.SetText("Speed",true);
                UpDesc.SetText("Increases your speed by 0.2 m/s",true);
            }
            else if(UpgradeType == 3){
                UpTitle.SetText("Health Regen",true);
                UpDesc.SetText("Increases your health regeneration by 0.2hp/s",true);
            }
            else if(UpgradeType == 4){
                UpTitle.SetText("Crit Hit Rate",true);
                UpDesc.SetText("Increases your crit hit chance by 0.2%",true);
            }
            else if(UpgradeType == 5){
                UpTitle.SetText("Crit Hit Damage",true);
                UpDesc.SetText("Increases your crit hit damage by +0.1x",true);
            }
            else if(UpgradeType == 6){
                UpTitle.SetText("Defense",true);
                UpDesc.SetText("Increases your defense by 1",true);
            }
            else if(UpgradeType == 7){
                UpTitle.SetText("Magnetism",true);
                UpDesc.SetText("Increases your Magnetism by 0.25 m",true);
            }
        }
        else if(UpgradeCategory == 2){
            icon.GetComponent<Image>().sprite = orb_icon;
            if(UpgradeType == 1){
                UpTitle.SetText("Orb Damage",true);
                UpDesc.SetText("Your orb's damage is increased by 1",true);
            }
            else if(UpgradeType == 2){
                UpTitle.SetText("Orb Speed",true);
                UpDesc.SetText("Your orb's speed is increased by 0.375 m/s",true);
            }
            else if(UpgradeType == 3){
                UpTitle.SetText("Orb Scale",true);
                UpDesc.SetText("Your orb's scale is increased by 0.125 on both axis",true);
            }
            else if(UpgradeType == 4){
                UpTitle.SetText("Number of Orbs",true);
                UpDesc.SetText("You now have one more orb",true);
            }
        }
        else if(UpgradeCategory == 3){
            icon.GetComponent<Image>().sprite = dagger_icon;
            if(UpgradeType == 1){
                // Type 1 in categories 3, 4, 5, 7 and 8 is the unlock. Those branches set the
                // badge, and their apply methods raise the level and record the icon.
                UpTitle.SetText("UNLOCK DAGGERS",true);
                UpDesc.SetText("Unlocks the daggers, a set of knives thrown in a fixed direction at constant intervals",true);
                UpExtra.SetText("New !",true);
            }
            else if(UpgradeType == 2){
                UpTitle.SetText("Dagger Damage",true);
                UpDesc.SetText("Increases each dagger's damage by 1",true);
            }
            else if(UpgradeType == 3){
                UpTitle.SetText("Dagger Pulses",true);
                UpDesc.SetText("Increases the number of daggers per pulse by 1",true);
            }
            else if(UpgradeType == 4){
                UpTitle.SetText("Dagger Cooldown",true);
                UpDesc.SetText("Daggers fire 0.35 seconds faster",true);
            }
            else if(UpgradeType == 5){
                UpTitle.SetText("Number of Directions",true);
                UpDesc.SetText("Adds more Dagger Waves in different directions",true);
            }
        }
        else if(UpgradeCategory == 4){
            icon.GetComponent<Image>().sprite = shot_icon;
            if(UpgradeType == 1){
                UpTitle.SetText("UNLOCK POWER SHOT",true);
                UpDesc.SetText("Unlocks the Powershot, a powerful randomized attack that deals huge damage to whoever gets hit",true);
                UpExtra.SetText("New !",true);
            }
            else if(UpgradeType == 2){
                UpTitle.SetText("Shot Size",true);
                UpDesc.SetText("Increases shot's size by 1.2 on both axis",true);
            }
            else if(UpgradeType == 3){
                UpTitle.SetText("Shot Damage",true);
                UpDesc.SetText("Increases the shot's damage by 3",true);
            }
            else if(UpgradeType == 4){
                UpTitle.SetText("Shot Cooldown",true);
                UpDesc.SetText("The PowerShot fires 1.25 seconds faster",true);
            }
            else if(UpgradeType == 5){
                UpTitle.SetText("Shot Amount",true);
                UpDesc.SetText("The PowerShot fires one more time in a random direction",true);
            }
        }
        else if(UpgradeCategory == 5){
            icon.GetComponent<Image>().sprite = rain_icon;
            if(UpgradeType == 1){
                UpTitle.SetText("UNLOCK LAVA RAIN",true);
                UpDesc.SetText("Unlocks the Lava Rain, an acid passive attack that deals chip damage to enemies",true);
                UpExtra.SetText("New !",true);
            }
            else if(UpgradeType == 2){
                UpTitle.SetText("Rain Damage",true);
                UpDesc.SetText("Increases the damage of each drop by 0.2",true);
            }
            else if(UpgradeType == 3){
                UpTitle.SetText("Rain Intensity",true);
                UpDesc.SetText("Increases the rain's intensity by 10 drops/second",true);
            }
            else if(UpgradeType == 4){
                UpTitle.SetText("Rain Size",true);
                UpDesc.SetText("Increases size of each drop by 1 on both axis",true);
            }
        }
        else if(UpgradeCategory == 6){
            icon.GetComponent<Image>().sprite = dash;
            if(UpgradeType == 1){
                UpTitle.SetText("Dash Cooldown",true);
                UpDesc.SetText("Decreases Dash cooldown by 0.5s",true);
            }
            else if(UpgradeType == 2){
                UpTitle.SetText("Dash Length",true);
                UpDesc.SetText("Increases Dash length by 10% of original power",true);
            }
        }
        else if(UpgradeCategory == 7){
            icon.GetComponent<Image>().sprite = ring_icon;
            if(UpgradeType == 1){
                UpTitle.SetText("UNLOCK FIRE PULSE",true);
                UpDesc.SetText("Unlocks the Fire Pulse, a firey & fast set of shockwaves with short range",true);
                UpExtra.SetText("New !",true);
            }
            else if(UpgradeType == 2){
                UpTitle.SetText("Fire Pulse Size",true);
                UpDesc.SetText("Increases the size for each pulse",true);
            }
            else if(UpgradeType == 3){
                UpTitle.SetText("Fire Pulse Damage",true);
                UpDesc.SetText("Increases the damage of each pulse by 1",true);
            }
            else if(UpgradeType == 4){
                UpTitle.SetText("Fire Pulse Amount",true);
                UpDesc.SetText("Increases the amount of pulses each wave by 1",true);
            }
            else if(UpgradeType == 5){
                UpTitle.SetText("Fire Pulse Cooldown",true);
                UpDesc.SetText("Decreases the cooldown of pulse waves by 0.5f",true);
            }
        }
        else if(UpgradeCategory == 8){
            icon.GetComponent<Image>().sprite = candy_icon;
            if(UpgradeType == 1){
                UpTitle.SetText("UNLOCK CANDY BOMB",true);
                UpDesc.SetText("Unlocks the Candy Bomb, a sweet bomb that deals huge AOE and is randomly thrown on the battlefield",true);
                UpExtra.SetText("New !",true);
            }
            else if(UpgradeType == 2){
                UpTitle.SetText("Candy Bomb Damage",true);
                UpDesc.SetText("Increases the bomb's damage by 5",true);
            }
            else if(UpgradeType == 3){
                UpTitle.SetText("Candy Bomb Cooldown",true);
                UpDesc.SetText("Decreases the bomb's cooldown by 0.5s",true);
            }
            else if(UpgradeType == 4){
                UpTitle.SetText("Candy Bomb Size",true);
                UpDesc.SetText("Increases the bomb's size by 2 on both axis",true);
            }
            else if(UpgradeType == 5){
                UpTitle.SetText("Candy Bomb Drops",true);
                UpDesc.SetText("Increases the number of Candy bombs dropped at a time by 2",true);
            }
        }
    }

    public void Ugrade(){
        // Dispatches on the same category numbers ShowText uses. Each Upgrade* method then
        // branches on UpgradeType.
        if(UpgradeCategory==1)
        {
            UpgradeMain();
        }
        else if(UpgradeCategory ==2)
        {
            UpgradeBaseAttack();
        }
        else if(UpgradeCategory ==3)
        {
            UpgradeDaggers();
        }
        else if(UpgradeCategory ==4)
        {
            UpgradeShot();
        }
        else if(UpgradeCategory ==5)
        {
            UpgradeRain();
        }
        else if(UpgradeCategory ==6)
        {
            UpgradeActives();
        }
        else if(UpgradeCategory ==7)
        {
            UpgradePulse();
        }
        else if(UpgradeCategory ==8)
        {
            UpgradeBomb();
        }


        
        // Counted after the change is applied, using whatever category and type this card holds,
        // including a pair that no branch handled.
        upg[UpgradeCategory,UpgradeType]++;

        //resume
        BackgroundBlack.SetActive(false);
        pause.SetActive(true);
        // Resets Time.timeScale to 1 so game time runs at the normal rate again.
        Time.timeScale = 1;
        Movement.IsUpgrading=false;
        // Movement.IsUpgrading is cleared and damage intake is turned back on, so the player can
        // be hit again only after a card is chosen.
        Movement.can_get_attacked= true;

        Upgrade1.SetActive(false);
        Upgrade2.SetActive(false);
        Upgrade3.SetActive(false);
    }

    public void UpgradeMain(){
        if(UpgradeType == 1){
            // Only the cap goes up; current health is left alone here.
            Movement.maxhealth += 20f;
        }
        else if(UpgradeType == 2){
            Movement.speed += 0.2f;
            // Speed also nudges XpAI.xpspeed, so pickups keep pace with a faster player (10 rises
            // to 10.2 on the first pick).
            XpAI.xpspeed += 0.2f;
        }
        else if(UpgradeType ==3){
            Movement.regen += 0.2f;
        }
        else if(UpgradeType == 4)
        {
            Movement.critchance += 0.2f;
        }
        else if(UpgradeType == 5)
        {
            Movement.critmultiplier += 0.1f;
        }
        else if(UpgradeType == 6)
        {
            Movement.defence += 1f;
        }
        else if(UpgradeType == 7)
        {
            // Magnetism widens pickup range by 0.25 and adds 0.5 to XpAI.xpspeed. From reset
            // values that is 1.5→1.75 and 10→10.5.
            Movement.xprange += 0.25f;
            XpAI.xpspeed += 0.5f;
        }
    }

    public void UpgradeBaseAttack(){
        if(UpgradeType == 1){
            AttackController.OrbitDamage += 1;
        }
        else if(UpgradeType == 2){
            AttackController.OrbitSpeed += 0.375f;
        }
        else if(UpgradeType == 3){
            // Scale is read from Orb1 only. Starting from 1, one pick gives 1.125 on x and y for
            // all three orbs, with z unchanged.
            Vector3 scale = Orb1.transform.localScale;
            scale.x += 0.125f;
            scale.y += 0.125f;
            Orb1.transform.localScale = scale;
            Orb2.transform.localScale = scale;
            Orb3.transform.localScale = scale;
        }
    }

    public void UpgradeDaggers(){
        if(UpgradeType == 1){
            AttackController.DaggerLevel++;
            // Writes category number 3 into the icon list at the current AttackNumber slot. The
            // other unlocks do the same with their own category numbers.
            IconManager.AttacksList[IconManager.AttackNumber] = 3;
        }
        else if(UpgradeType == 2){
            AttackController.DaggerDamage +=1;
        }
        else if(UpgradeType == 3){
            // Each extra dagger also adds 3 to dagger speed, so from reset one pick gives 4
            // daggers at speed 21.
            AttackController.DaggerAmount++;
            AttackController.DaggerSpeed +=3;
        }
        else if(UpgradeType == 4)
        {
            // One pick lowers the dagger cooldown from 2.5 to 2.15 seconds.
            AttackController.DaggerCooldown -= 0.35f;
        }
    }

    public void UpgradeShot(){
        if(UpgradeType == 1){
            AttackController.ShotLevel++;
            IconManager.AttacksList[IconManager.AttackNumber] = 4;
        }
        else if(UpgradeType == 2){
            // Changes the shot object's scale, so it affects whatever uses this object afterwards.
            // One pick from 1 gives 2.2 on x and y.
            Vector3 scale = shot.transform.localScale;
            scale.x += 1.2f;
            scale.y += 1.2f;
            shot.transform.localScale = scale;
        }
        else if(UpgradeType == 3){
            AttackController.ShotDamage+= 3;
        }
        else if(UpgradeType == 4){
            // One pick lowers the shot cooldown from 8 to 6.75 seconds.
            AttackController.ShotCooldown -= 1.25f;
        }
        else if(UpgradeType == 5)
        {
            AttackController.ShotAmount++;
        }
    }

    public void UpgradeRain(){
        if(UpgradeType == 1){
            AttackController.RainLevel++;
            IconManager.AttacksList[IconManager.AttackNumber] = 5;
        }
        else if(UpgradeType == 2){
            AttackController.RainDamage +=0.2f;
        }
        else if(UpgradeType == 3){
            // Intensity raises both RainPower and RainSpeed by 1. From reset that is 4→5 and
            // 15→16.
            AttackController.RainPower++;
            AttackController.RainSpeed++;
        }
        else if(UpgradeType == 4){
            Vector3 scale = rain.transform.localScale;
            // Drop size grows by 1 on x and y per pick, so a scale of 1 becomes 2.
            scale.x++;
            scale.y++;
            rain.transform.localScale = scale;
        }
    }

    public void UpgradeActives(){
        if(UpgradeType == 1){
            // One pick lowers the dash cooldown from 3 to 2.5 seconds.
            Movement.DashCooldown -= 0.5f;
        }
        else if(UpgradeType == 2){
            // Both rise by 10% of their reset values (2→2.2 and 0.2→0.22), so a dash gets both
            // faster and longer.
            Movement.DashSpeed += 0.2f;
            Movement.DashDuration += 0.02f;
        }
    }

    public void UpgradePulse(){
        if(UpgradeType == 1){
            AttackController.PulseLevel++;
            IconManager.AttacksList[IconManager.AttackNumber] = 7;
        }
        else if(UpgradeType == 2){
            // Pulse size is raised through FirePulseTime rather than a transform scale. One pick
            // takes it from 0.3 to 0.4.
            AttackController.FirePulseTime += 0.1f;
        }
        else if(UpgradeType == 3){
            AttackController.FirePulseDamage++;
        }
        else if(UpgradeType == 4){
            AttackController.FirePulseAmount ++;
        }
        else if(UpgradeType == 5){
            // One pick lowers the pulse cooldown from 4 to 3.5 seconds.
            AttackController.FirePulseCD -= 0.5f;
        }
    }

    public void UpgradeBomb(){
        if(UpgradeType == 1){
            AttackController.CandyBombLevel++;
            IconManager.AttacksList[IconManager.AttackNumber] = 8;
        }
        else if(UpgradeType == 2){
            AttackController.CandyBombDamage+=5;
        }
        else if(UpgradeType == 3){
            AttackController.CandyBombCooldown-=0.5f;
        }
        else if(UpgradeType == 4){
            // Grows the explosion object by 2 on x and y per pick, e.g. 1 becomes 3. z is left as
            // it was.
            Vector3 scale = candybomb_exp.transform.localScale;
            scale.x += 2f;
            scale.y += 2f;
            candybomb_exp.transform.localScale = scale;
        }
        else if(UpgradeType == 5){
            // Drops go up by 2 per pick, so from reset one pick takes it from 1 to 3 bombs.
            AttackController.CandyBombDrops += 2;
        }
    }
}
