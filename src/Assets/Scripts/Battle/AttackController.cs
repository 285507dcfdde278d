/*
 * Runs the player's automatic weapons. Start launches one coroutine for each timed weapon: dagger,
 * shot, lava rain, candy bomb and pulse. Each coroutine waits one second. If the weapon's static
 * level is 0, it starts a fresh copy of itself and ends, so it checks again every second. Once the
 * level is nonzero, it loops for good, spawning clones of a template object near player. Update
 * spins the orbit weapon every frame. The public static fields hold the damage, counts, cooldowns
 * and speeds that the hit scripts read. Clones move by self-restarting coroutines that stop once
 * DestroyObj removes them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttackController : MonoBehaviour
{
    /// <summary>
    /// Every spawn position is read from this object's position at the moment of spawning.
    /// </summary>
    public GameObject player;
    public GameObject dagger;
    public GameObject shot;
    public GameObject pulse;

    public GameObject candy;
    public GameObject candy_explosion;
    public GameObject candy_indicator;

    public AudioClip CandyExplosionSound;
    

    #region Characteristics
    /// <summary>
    /// These are static, so all AttackController instances and the hit scripts share one set. A
    /// weapon whose Level is 0 never starts firing. The orbit weapon has no level and runs from
    /// Update regardless.
    /// </summary>
    public static int DaggerLevel = 0;
    public static float DaggerDamage = 3;
    public static float DaggerAmount = 3;
    public static float DaggerCooldown = 2.5f;
    public static float DaggerSpeed = 18;
    public static float DaggerDirection = 0;

    public static float OrbitDamage = 8;
    public static float OrbitSpeed = 4;

    public static int ShotLevel = 0;
    public static float ShotDamage = 28;
    public static float ShotAmount = 1;
    public static float ShotCooldown = 8;
    public static float ShotSpeed = 22;

    public static int RainLevel = 0;
    public static float RainDamage = 0.6f;
    public static float RainSpeed = 15;
    public static float RainPower = 4;

    public static int PulseLevel = 0;
    public static float FirePulseDamage = 10;
    public static float FirePulseCD = 3;
    public static float FirePulseAmount = 1;
    public static float FirePulseTime = 0.3f;
    
    public static int CandyBombLevel = 0;
    public static float CandyBombDamage = 20;
    public static float CandyBombCooldown = 4;
    public static float CandyBombDrops = 1;

    #endregion

    public GameObject Orb1;
    public GameObject Orb2;
    public GameObject Orb3;

    /// <summary>
    /// Counts live lava drops. RainAttack raises it for each spawn, and RemoveDrop lowers it after
    /// the same delay that destroys the drop.
    /// </summary>
    public int drops;
    public GameObject LavaRain;
    public void Update()
    {
        BaseAttack();
    }

    /// <summary>
    /// shot and LavaRain are templates. Deactivating them keeps the scene copies inert, and clones
    /// made from them stay inactive until the code activates them.
    /// </summary>
    private void Start()
    {
        shot.SetActive(false);
        LavaRain.SetActive(false);
        StartCoroutine(DaggerAttack());
        StartCoroutine(ShotAttack());
        StartCoroutine(RainAttack());
        StartCoroutine(CandyBombAttack());
        StartCoroutine(PulseAttack());
    }

    #region DaggerAttack

    public IEnumerator DaggerAttack()
    {
        yield return new WaitForSeconds(1f);
        if (DaggerLevel != 0)
        {
            while (true)
            {
                // The loop runs while i <= DaggerAmount, so a fractional amount rounds down: 3
                // gives three volleys, 2.5 gives two.
                for (int i = 1; i <= DaggerAmount; i++)
                {
                    // Upgrading.upg[3, 5] picks the volley pattern: 0 gives 1 dagger, 1 gives 2, 2
                    // gives 3, 3 gives 4 and 4 gives 8. Any other value spawns nothing, but the
                    // waits still run. Example: DaggerAmount 3 with value 1 fires six daggers over
                    // about 0.24 s, then waits DaggerCooldown.
                    if (Upgrading.upg[3, 5] == 0)
                    {
                        // DaggerDirection records the number of daggers in each volley.
                        DaggerDirection = 1;
                        DaggerGo(dagger, 1f, 0);
                        
                    }
                    else if (Upgrading.upg[3, 5] == 1)
                    {
                        DaggerDirection = 2;
                        DaggerGo(dagger, 1f, 0);
                        DaggerGo(dagger, -1f, 0);
                    }
                    else if (Upgrading.upg[3, 5] == 2)
                    {
                        DaggerDirection = 3;
                        DaggerGo(dagger, 0.75f, -1);
                        DaggerGo(dagger, -0.75f, -1);
                        DaggerGo(dagger, 0, 1f);
                    }
                    else if (Upgrading.upg[3, 5] == 3)
                    {
                        DaggerDirection = 4;
                        DaggerGo(dagger, 1f, 0);
                        DaggerGo(dagger, -1f, 0);
                        DaggerGo(dagger, 0, 1f);
                        DaggerGo(dagger, 0, -1f);
                    }
                    else if (Upgrading.upg[3, 5] == 4)
                    {
                        DaggerDirection = 8;
                        DaggerGo(dagger, 1f, 0);
                        DaggerGo(dagger, -1f, 0);
                        DaggerGo(dagger, 0, 1f);
                        DaggerGo(dagger, 0, -1f);
                        DaggerGo(dagger, 1f, 1f);
                        DaggerGo(dagger, -1f, -1f);
                        DaggerGo(dagger, -1f, 1f);
                        DaggerGo(dagger, 1f, -1f);
                    }
                    
                    yield return new WaitForSeconds(0.08f);
                }
                yield return new WaitForSeconds(DaggerCooldown);
            }
        }
        // Reached only while DaggerLevel is 0, since the loop above never exits. A new coroutine
        // checks again after another second, and this one ends. The other weapons restart the same
        // way.
        StartCoroutine(DaggerAttack());
    }

    /// <summary>
    /// Directions are used unnormalised. A diagonal (1, 1) dagger therefore starts about 1.84 units
    /// away (1.3 × √2) and moves about 1.41 times faster than a straight one. Each clone lives 1 s.
    /// </summary>
    public void DaggerGo(GameObject obj, float x, float y)
    {
        GameObject dagG1 = Instantiate(obj);
        dagG1 = RotateDagger(dagG1, x, y);
        StartCoroutine(DestroyObj(dagG1,1f));
        StartDagger(dagG1, x, y);
    }

    /// <summary>
    /// Matches the exact direction pairs that DaggerAttack passes, using float equality, and sets
    /// the z angle. Any other pair keeps the clone's current rotation. Returns the same object.
    /// </summary>
    public GameObject RotateDagger(GameObject obj, float x, float y)
    {
        Vector3 objRot = obj.transform.rotation.eulerAngles;
        if ((x == 1f) && (y == 0))
        {
            objRot.z = -45f;
        }
        else if ((x == -1f) && (y == 0))
        {
            objRot.z = 135f;
        }
        else if ((x == 0) && (y == 1f))
        {
            objRot.z = 45f;
        }
        else if ((x == 0) && (y == -1f))
        {
            objRot.z = -135f;
        }
        else if ((x == 1f) && (y == -1f))
        {
            objRot.z = 270f;
        }
        else if ((x == -1f) && (y == -1f))
        {
            objRot.z = 180f;
        }
        else if ((x == 1f) && (y == 1f))
        {
            objRot.z = 0f;
        }
        else if ((x == -1f) && (y == 1f))
        {
            objRot.z = 90f;
        }
        else if ((x == 0.75f) && (y == -1f))
        {
            objRot.z = 240;
        }
        else if ((x == -0.75f) && (y == -1f))
        {
            objRot.z = 180f;
        }
        obj.transform.rotation = Quaternion.Euler(objRot);
        return obj;
    }

    public void StartDagger(GameObject obj, float x, float y)
    {
        // Example: direction (0.75, -1) places the dagger 0.975 right of and 1.3 below the player,
        // at z -0.6.
        Vector3 objPos = player.transform.position;
        objPos.x += x * 1.3f;
        objPos.y += y * 1.3f;
        objPos.z = -0.6f;
        obj.transform.position = objPos;
        obj.SetActive(true);
        StartCoroutine(DaggerMove(obj, x, y));
    }

    /// <summary>
    /// Each call moves the dagger one step of DaggerSpeed × deltaTime × direction, waits, then
    /// starts a new copy of itself. The 0.001 s wait resumes on a later frame. Once DestroyObj
    /// destroys the dagger, Unity's null comparison is true and the chain ends. At 60 fps with x =
    /// 1, a step is 18/60 = 0.3 units.
    /// </summary>
    public IEnumerator DaggerMove(GameObject obj, float x, float y)
    {
        if (obj!=null)
        {
            Vector3 objPos = obj.transform.position;
            objPos.x += DaggerSpeed * Time.deltaTime * x;
            objPos.y += DaggerSpeed * Time.deltaTime * y;
            obj.transform.position = objPos;
            yield return new WaitForSeconds(0.001f);
            StartCoroutine(DaggerMove(obj, x, y));
        }
    }

    #endregion

    #region OrbitAttack

    /// <summary>
    /// Called every frame. A value of 0, 1 or 2 in upg[2, 4] spins and shows Orb1, Orb2 or Orb3.
    /// Each branch hides only the orb one value below, so 1 hides Orb1 and 2 hides Orb2. Any other
    /// value leaves the orbs where they are and stops turning them.
    /// </summary>
    public void BaseAttack()
    {
        if (Upgrading.upg[2, 4] == 0)
        {
            OrbRotating(Orb1);
            Orb1.SetActive(true);
        }
        else if (Upgrading.upg[2, 4] == 1)
        {
            OrbRotating(Orb2);
            Orb2.SetActive(true);
            Orb1.SetActive(false);
        }
        else if (Upgrading.upg[2, 4] == 2)
        {
            OrbRotating(Orb3);
            Orb3.SetActive(true);
            Orb2.SetActive(false);
        }
    }
    private void OrbRotating(GameObject obj)
    {
        Vector3 objPos = player.transform.position;
        objPos.y += 0.5f;
        obj.transform.position = objPos;
        // The orb is pinned 0.5 above the player and turned about z by 60 × OrbitSpeed degrees per
        // second. With OrbitSpeed 4 that is 240°/s, one full turn every 1.5 s.
        obj.transform.rotation *= Quaternion.Euler(0, 0, 60 * OrbitSpeed * Time.deltaTime);
    }
    #endregion

    #region ShotAttack
    /// <summary>
    /// Each cycle fires ShotAmount shots in the same frame. Each shot points in a random direction
    /// and is destroyed after 1 s. The cycle then waits ShotCooldown.
    /// </summary>
    public IEnumerator ShotAttack()
    {
        yield return new WaitForSeconds(1f);
        if (ShotLevel != 0)
        {
            while (true)
            {
                for (int i = 1; i <= ShotAmount; i++)
                {
                    GameObject shot1 = Instantiate(shot);
                    shot1.transform.position = player.transform.position;
                    float randEul = UnityEngine.Random.Range(0f, 360f);
                    Quaternion objRot = Quaternion.Euler(0, 0, randEul);
                    shot1.transform.rotation = objRot;
                    shot1.SetActive(true);
                    StartCoroutine(DestroyObj(shot1, 1f));
                    StartCoroutine(MoveShot(shot1));
                }
                yield return new WaitForSeconds(ShotCooldown);
            }
        }
        StartCoroutine(ShotAttack());
    }
    /// <summary>
    /// Moves the shot along its local up axis, which the random z rotation aimed. The null check
    /// comes after the wait, so the chain stops at the first step after the shot is destroyed.
    /// </summary>
    public IEnumerator MoveShot(GameObject obj)
    {
        obj.transform.position += obj.transform.up * ShotSpeed * Time.deltaTime;
        yield return new WaitForSeconds(0.001f);
        if (obj != null)
        {
            StartCoroutine(MoveShot(obj));
        }
    }
    #endregion

    #region RainAttack
    /// <summary>
    /// Every 0.1 s, spawns RainPower drops (4 gives 40 drops per second). Each drop appears up to
    /// 30 right or 17 left of the player, and 10 to 12 above it.
    /// </summary>
    public IEnumerator RainAttack()
    {
        yield return new WaitForSeconds(1f);
        if (RainLevel != 0)
        {
            while (true)
            {
                yield return new WaitForSeconds(0.1f);
                for (int i = 0; i < RainPower; i++)
                {
                    GameObject hot1 = Instantiate(LavaRain);
                    drops += 1;
                    float randX = UnityEngine.Random.Range(-17f, 30f);
                    float randHeight = UnityEngine.Random.Range(10f, 12f);
                    Vector3 objPos = hot1.transform.position;
                    objPos.x = player.transform.position.x + randX;
                    objPos.y = player.transform.position.y + randHeight;
                    hot1.transform.position = objPos;
                    // A z angle near 160° turns local up to about (-0.34, -0.94), so drops fall
                    // downward and slightly left.
                    float randAngle = UnityEngine.Random.Range(157.5f, 162.5f);
                    Quaternion objRot = Quaternion.Euler(0, 0, randAngle);
                    hot1.transform.rotation = objRot;
                    hot1.SetActive(true);
                    // The same random lifetime goes to both DestroyObj and RemoveDrop, which keeps
                    // drops equal to the live count.
                    float randDelay = UnityEngine.Random.Range(1f, 2.5f);
                    StartCoroutine(DestroyObj(hot1, randDelay));
                    StartCoroutine(RemoveDrop(randDelay));
                    StartCoroutine(MoveRain(hot1));
                }
            }
        }
        StartCoroutine(RainAttack());
    }
    public IEnumerator MoveRain(GameObject obj)
    {
        obj.transform.position += obj.transform.up * RainSpeed * Time.deltaTime;
        yield return new WaitForSeconds(0.001f);
        if (obj != null)
        {
            StartCoroutine(MoveRain(obj));
        }
    }
    public IEnumerator RemoveDrop(float time)
    {
        yield return new WaitForSeconds(time);
        drops -= 1;
    }

    /// <summary>
    /// Shared delayed destroy for every weapon's clones. The coroutine belongs to this component,
    /// so the pending destroy stops if this object is disabled first.
    /// </summary>
    public IEnumerator DestroyObj(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(obj);
    }
    #endregion

    #region Pulse

    /// <summary>
    /// Spawns FirePulseAmount pulses 0.12 s apart, each 0.5 above the player and 0.1 further along
    /// z. A pulse stays where it spawned and is removed after FirePulseTime through Destroy's delay
    /// argument. The cycle then waits FirePulseCD; with amount 1, a cycle takes 0.12 + 3 = 3.12 s.
    /// </summary>
    public IEnumerator PulseAttack()
    {
        yield return new WaitForSeconds(1f);
        if (PulseLevel != 0)
        {
            while (true)
            {
                for (int i = 0; i < FirePulseAmount; i++)
                {
                    GameObject pulse1 = Instantiate(pulse);
                    pulse1.transform.position = player.transform.position;
                    Vector3 newPos = pulse1.transform.position;
                    newPos.y += 0.5f;
                    newPos.z += 0.1f;
                    pulse1.transform.position = newPos;
                    pulse1.SetActive(true);
                    Destroy(pulse1, FirePulseTime);
                    yield return new WaitForSeconds(0.12f);
                }
                yield return new WaitForSeconds(FirePulseCD);
            }
        }
        StartCoroutine(PulseAttack());
    }

    #endregion

    #region Candy
    /// <summary>
    /// Base flight speed of the candy, in units per second.
    /// </summary>
    private float candy_speed = 3f;

    public IEnumerator CandyBombAttack()
    {
        yield return new WaitForSeconds(1f);
        if (CandyBombLevel != 0)
        {
            while (true)
            {
                // For each drop, the target is up to 9 left or right of the player and 1 to 7
                // below. The indicator goes 3 above the target and the candy 1 above the player.
                // The explosion clone waits at the target until Explode_candy activates it.
                for (int i = 0; i < CandyBombDrops; i++)
                {
                    GameObject new_candy_explosion = Instantiate(candy_explosion);
                    GameObject new_candy_indicator = Instantiate(candy_indicator);

                    float new_x = player.transform.position.x + Random.Range(-9f, +9f);
                    float new_y = player.transform.position.y + Random.Range(-7f, -1f);

                    GameObject new_candy = Instantiate(candy);
                    float candy_y = player.transform.position.y + 1f;
                    float candy_x = player.transform.position.x;
                    new_candy.transform.position = new Vector3(candy_x, candy_y, 0f);

                    new_candy_explosion.transform.position = new Vector3(new_x, new_y, 0f);
                    new_candy_indicator.transform.position = new Vector3(new_x, new_y + 3f, 0f);
                    new_candy_indicator.SetActive(true);

                    StartCoroutine(Move_candy(new_candy_explosion.transform.position, new_candy, new_candy_explosion, new_candy_indicator));
                }
                yield return new WaitForSeconds(CandyBombCooldown);
            }
        }
        StartCoroutine(CandyBombAttack());
    }

    /// <summary>
    /// Here the parameter candy hides the prefab field of the same name, so it means the flying
    /// clone.
    /// </summary>
    private IEnumerator Move_candy(Vector3 to_pos, GameObject candy, GameObject explosion, GameObject indicator)
    {
        // Raised by 3 so the candy lands on the indicator rather than on the explosion point.
        to_pos.y += 3f;
        var init_delta_x = Mathf.Abs(to_pos.x - candy.transform.position.x);
        // The apex height is the larger of two values: the midpoint between the start and landing
        // heights, and 5 above the player. The candy starts 1 above the player, so it always
        // begins below go_to_y.
        float go_to_y = Mathf.Max((candy.transform.position.y + to_pos.y) / 2f, player.transform.position.y + 5f);
        while (Vector3.Distance(to_pos, candy.transform.position) > 0.2f)
        {
            // Phase one lasts until a quarter of the horizontal gap is covered. Each frame the
            // candy climbs 1/30 of its remaining gap to go_to_y and slides sideways at
            // candy_speed. If init_delta_x is 0, this test is false at once and the candy goes
            // straight to phase two.
            if (Mathf.Abs(to_pos.x - candy.transform.position.x) > init_delta_x * 3f / 4f)
            {
                Vector3 v2 = candy.transform.position;
                v2.y += Mathf.Abs(go_to_y - v2.y) / 30f;
                candy.transform.position = v2;

                candy.transform.position = Vector3.MoveTowards(candy.transform.position, new Vector3(to_pos.x, candy.transform.position.y, candy.transform.position.z), candy_speed * Time.deltaTime);
            }
            else 
            {
                // Phase two heads straight for the target at candy_speed times the vertical
                // distance from go_to_y, never below 1, so it speeds up as it drops. Example:
                // player at the origin, target (6, -1). Then go_to_y = max(0, 5) = 5. Phase one
                // ends once x passes 1.5; after that the speed is 3 near y 5 and 9 at y 2.
                candy.transform.position = Vector3.MoveTowards(candy.transform.position, to_pos, candy_speed * Time.deltaTime * Mathf.Max(Mathf.Abs(go_to_y - candy.transform.position.y), 1));
                
            }
            
            yield return null;
        }

        // Reached once the candy is within 0.2 of the landing point.
        SoundFXManager.instance.PlaySoundFXClip(CandyExplosionSound, transform, 1f);

        StartCoroutine(DestroyObj(candy, 0.1f));
        StartCoroutine(DestroyObj(indicator, 0f));
        Explode_candy(explosion);
    }

    /// <summary>
    /// Activates the explosion at the target and removes it 0.65 s later.
    /// </summary>
    private void Explode_candy(GameObject ist)
    {
        ist.SetActive(true);
        StartCoroutine(DestroyObj(ist, 0.65f));
    }
    #endregion

}
