/*
 * Spawns waves of enemies around the player until the player dies. Start runs as a coroutine that
 * raises the shared wave count, clones inactive enemy templates at random spots, and waits
 * wavetimes seconds between waves.
 */
using System.Collections;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public static int waves = 0;
    public static float wavetimes = 30;

    public GameObject player;
    public GameObject tofu;
    public GameObject bocolui;
    public GameObject carrot;
    public GameObject rice;
    public GameObject Ricky;
    public GameObject aloe;

    IEnumerator Start()
    {
        while (Movement.Is_dead == false)
        {
            SpawnWave();
            yield return new WaitForSeconds(wavetimes);
        }
    }

    public void SpawnWave()
    {
        waves++;

        // tofu from wave 1, bocolui 2, rice 3, carrot 4, aloe 5
        GameObject[] kinds = { tofu, bocolui, rice, carrot, aloe };
        int open = Mathf.Min(waves, kinds.Length);

        // Wave w spawns 2 + 2w enemies, so wave 1 brings 4 and wave 3 brings 8; the integer
        // Random.Range excludes open, picking only among the kinds unlocked so far.
        for (int i = 0; i < 2 + 2 * waves; i++)
        {
            Spawn(kinds[Random.Range(0, open)]);
        }

        if (waves % 10 == 0)
        {
            Spawn(Ricky);
        }
    }

    void Spawn(GameObject kind)
    {
        Vector3 pos = player.transform.position;
        // Up to 20 tries for a spot 12 to 18 units from the player inside x ±200, y ±80; if none
        // fits, the last try is used.
        for (int tries = 0; tries < 20; tries++)
        {
            float angle = Random.Range(0f, 360f);
            float distance = Random.Range(12f, 18f);
            pos = player.transform.position + Quaternion.Euler(0, 0, angle) * new Vector3(distance, 0, 0);
            if (pos.x >= -200 && pos.x <= 200 && pos.y >= -80 && pos.y <= 80) break;
        }
        // the spot stays inside the map, even when the player stands at its edge
        pos.x = Mathf.Clamp(pos.x, -200f, 200f);
        pos.y = Mathf.Clamp(pos.y, -80f, 80f);
        pos.z = kind.transform.position.z;

        GameObject enemy = Instantiate(kind, pos, kind.transform.rotation);
        enemy.SetActive(true);
    }
}
