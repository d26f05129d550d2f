/*
 * A tomato ingredient thrown from the player. Use spawns a spinning copy one unit ahead, and a
 * coroutine moves it straight along the player's facing for destroyTime seconds, then destroys it.
 * A second coroutine re-enables the spawn point and destroys the copy after 2 real seconds. On
 * contact the copy breaks any IBreakable, spawns an explosion and stops being physical.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Tomato : Ingredient
{
    [SerializeField] float throwSpeed;
    
    [SerializeField] GameObject mesh;
    [SerializeField] float destroyTime;
    [SerializeField] GameObject inHatPrefab;

    /// <summary>
    /// Set only when a breakable is hit; further collisions are then ignored.
    /// </summary>
    private bool collided = false;
    [SerializeField] GameObject explosionParticles;

    public override bool Use(PlayerController player, IngredientSpawn spawn)
    {
        Vector3 pos = player.transform.position + player.transform.forward;

        Tomato trail = Instantiate(this, pos, Quaternion.identity);

        trail.Spawn = spawn;
        trail.Respawn();
        // The direction is captured once, so the tomato keeps flying straight even if the player
        // turns.
        trail.Throw(player.transform.forward);

        // Spins 360° about its local Z every 0.5 s at constant speed, with -1 meaning endless
        // loops.
        trail.transform.DOLocalRotate(new Vector3(0, 0, 360), 0.5f, RotateMode.FastBeyond360).SetRelative(true).SetEase(Ease.Linear).SetLoops(-1);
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

    void Throw(Vector3 playerForward)
    {
        StartCoroutine(nameof(ThrowCoroutine), playerForward);
    }

    protected override IEnumerator RespawnCoroutine()
    {
        yield return new WaitForSecondsRealtime(2);
        Spawn.InteractionState(true);
        Destroy(this.gameObject);
    }

    IEnumerator ThrowCoroutine(Vector3 playerForward)
    {
        // Counts scaled seconds, e.g. destroyTime 3 at 60 fps runs about 180 frames.
        float count = 0;
        while(count < destroyTime)
        {
            // Moves throwSpeed units a second until destroyTime seconds have passed.
            transform.position = transform.position + playerForward * throwSpeed * Time.deltaTime;
            count += Time.deltaTime;
            yield return null;
        }
        Destroy(this.gameObject);
    }

    void OnCollisionEnter(Collision other)
    {
        if (collided) return;

        IBreakable breakable = other.gameObject.GetComponent<IBreakable>();
        if(breakable != null)
        {
            SoundManager.PlayBoom();
            breakable.Break();
            collided = true;
        }
        // Runs for a breakable or a non-breakable hit alike.
        Disable();

        // The explosion takes the rotation of the object that was hit.
        Instantiate(explosionParticles, transform.position, other.transform.rotation);
    }

    void Disable()
    {
        // Removing the Rigidbody and disabling the collider stops further contacts. The flight
        // coroutine keeps moving the hidden object until it is destroyed.
        Destroy(GetComponent<Rigidbody>());
        GetComponent<Collider>().enabled = false;
        mesh.SetActive(false);
    }
}
