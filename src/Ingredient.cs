/*
 * Base for usable ingredients. Use returns whether its effect happened, and Spawn holds the spawn
 * point a used copy re-enables.
 */
using System.Collections;
using UnityEngine;

public abstract class Ingredient : MonoBehaviour
{
    public abstract bool Use(PlayerController player, IngredientSpawn spawn);
    public abstract void SpawnInHand(Transform handTransform);

    protected abstract void Respawn();

    protected abstract IEnumerator RespawnCoroutine();

    public IngredientSpawn Spawn { get; set; }
}
