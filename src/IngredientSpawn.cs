/*
 * A pickup point tied to its trigger. An object with an InteractSystem that enters registers this
 * spawn there and shows its billboard; leaving clears both. InteractionState shows or hides the
 * leaves and the trigger.
 */
using UnityEngine;

public class IngredientSpawn : MonoBehaviour
{
    [SerializeField] Ingredient _ingredient;
    [SerializeField] GameObject leaves;
    public Ingredient Ingredient { get { return _ingredient; } }

    SphereCollider _collider;
    BillboardFX _billboardFXRef;

    private void Awake()
    {
        _collider = GetComponent<SphereCollider>();
    }

    private void OnTriggerEnter(Collider other)
    {
        InteractSystem interactSystem = other.GetComponent<InteractSystem>();
        if (interactSystem == null) return;

        interactSystem.CurrentIngredientSpawn = this;
        // Kept so exit or a state change can hide the same billboard that entry showed.
        _billboardFXRef = other.GetComponent<BillboardFX>();
        _billboardFXRef.Enable(true);
    }

    private void OnTriggerExit(Collider other)
    {
        InteractSystem interactSystem = other.GetComponent<InteractSystem>();
        if (interactSystem == null) return;

        // Clears the registration unconditionally, even if another spawn set it since.
        interactSystem.CurrentIngredientSpawn = null;

        _billboardFXRef.Enable(false);
        _billboardFXRef = null;
    }

    public void InteractionState(bool value)
    {
        leaves.SetActive(value);
        _collider.enabled = value;
        // Returns early when no billboard is shown. Otherwise the billboard is hidden and
        // forgotten, whether the spawn is switching on or off.
        if (_billboardFXRef == null) return;

        _billboardFXRef.Enable(false);
        _billboardFXRef = null;
    }
}
