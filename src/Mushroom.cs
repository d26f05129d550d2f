/*
 * A mushroom ingredient that bounces the player. Use plays a sound, drops a shaking copy half a
 * unit below the player, launches the player with the set force and forward-to-up blend, and
 * always returns true. After 2 real seconds the copy re-enables its spawn point and destroys
 * itself.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UIElements;

public class Mushroom : Ingredient
{
    [SerializeField] float jumpForce;
    /// <summary>
    /// Blend passed to Jump, limited to 0..1 in the Inspector.
    /// </summary>
    [SerializeField, Range(0, 1)] float forwardToUp;

    [SerializeField] GameObject inHatPrefab;

    [SerializeField] GameObject mesh;

    public override bool Use(PlayerController player, IngredientSpawn spawn)
    {
        SoundManager.PlayBoing();
        Vector3 pos = player.transform.position - Vector3.up / 2;

        Mushroom mush = Instantiate(this, pos, Quaternion.identity);

        // Scale shake for 1 s with strength 1, 10 vibrations and randomness 90.
        mush.transform.DOShakeScale(1, 1, 10, 90, true, ShakeRandomnessMode.Full);
        mush.Respawn();

        mush.Spawn = spawn;

        player.Jump(jumpForce, forwardToUp);
        return true;
    }

    public override void SpawnInHand(Transform handTransform)
    {
        Instantiate(inHatPrefab, handTransform.position, inHatPrefab.transform.localRotation, handTransform);
    }

    protected override void Respawn()
    {
        StartCoroutine(nameof(RespawnCoroutine));
    }

    protected override IEnumerator RespawnCoroutine()
    {
        yield return new WaitForSecondsRealtime(2);
        Spawn.InteractionState(true);
        Destroy(this.gameObject);
    }
}
