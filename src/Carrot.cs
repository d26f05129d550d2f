/*
 * A carrot ingredient that lifts the player toward the ceiling and rides along as a temporary
 * copy. Use asks the player to ascend first, and does nothing more when that is refused. Otherwise
 * it spawns a copy parented to the player that re-enables the spawn point at half the ascent time
 * and destroys itself at the full time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Carrot : Ingredient
{
    [SerializeField] float ceilDistance;
    [SerializeField] float ascendDuration;

    [SerializeField] GameObject inHatPrefab;

    [SerializeField] GameObject particles;
    [SerializeField] GameObject ceilParticles;

    public override bool Use(PlayerController player, IngredientSpawn spawn)
    {
        if (!player.Ascend(ceilDistance, ascendDuration, ceilParticles))
            return false;

        SoundManager.PlayZanahoria();

        Carrot trail = Instantiate(this, player.transform.position + player.transform.forward * .5f, Quaternion.identity, player.transform);

        // Particles sit 0.55 units up the copy and are parented to it, so they are destroyed with
        // it.
        Instantiate(particles, trail.transform.position + trail.transform.up * .55f, Quaternion.identity, trail.transform);

        trail.Respawn();
        trail.Disable();
        // Assigned after Respawn starts, which works because the coroutine waits before it reads
        // Spawn.
        trail.Spawn = spawn;

        return true;
    }

    public override void SpawnInHand(Transform handTransform)
    {
        Instantiate(inHatPrefab, handTransform.position, inHatPrefab.transform.rotation, handTransform);
    }

    protected override void Respawn()
    {
        StartCoroutine(nameof(RespawnCoroutine));
    }

    protected override IEnumerator RespawnCoroutine()
    {
        // E.g. a 2 s ascent frees the spawn point after 1 s of real time, ignoring time scale.
        yield return new WaitForSecondsRealtime(ascendDuration * .5f);
        Spawn.InteractionState(true);
        Debug.Log("Respawn");
    }

    void Disable()
    {
        // The copy's collider is turned off so it takes part in no collisions while attached.
        GetComponent<Collider>().enabled = false;
        StartCoroutine(nameof(DespawnCoroutine));
    }

    IEnumerator DespawnCoroutine()
    {
        yield return new WaitForSecondsRealtime(ascendDuration);
        Destroy(gameObject);
    }
}
