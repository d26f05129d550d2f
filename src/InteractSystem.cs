/*
 * Routes the player's interact input: each Perform first finishes the level if a beer is in reach,
 * then grabs from the ingredient spawn in reach, or, with none in reach, uses the held ingredient.
 * CurrentIngredientSpawn and BeerCollectable are assigned from outside, and SetPlayer must run
 * before Use or CollectBeer pass the player on.
 */
using UnityEngine;

public class InteractSystem : MonoBehaviour
{
  [SerializeField] private Transform hatIngredientTransform;
  
  public IngredientSpawn CurrentIngredientSpawn { get; set; }
  public BeerCollectable BeerCollectable { get; set; }
  
  private Ingredient _grabbedIngredient;
  private PlayerController _playerController;

  public void SetPlayer(PlayerController player)
  {
    _playerController = player;
  }
  
  public void Perform()
  {
    CollectBeer();
    if (CurrentIngredientSpawn != null)
    {
      Grab();
      return;
    }
    
    Use();
  }

  private void Grab()
  {
    // Only one ingredient is held at a time, so a second grab is ignored.
    if(_grabbedIngredient != null) return;
    
    SoundManager.PlayGrab();
    _grabbedIngredient = CurrentIngredientSpawn.Ingredient;
    _grabbedIngredient.Spawn = CurrentIngredientSpawn;
    CurrentIngredientSpawn.InteractionState(false);
    CurrentIngredientSpawn = null;
    _grabbedIngredient.SpawnInHand(hatIngredientTransform);
  }

  private void Use()
  {
    if (_grabbedIngredient == null) return;
    
    // The held ingredient is only released when its Use reports success.
    if (!_grabbedIngredient.Use(_playerController, _grabbedIngredient.Spawn)) return;

    _grabbedIngredient = null;
    Destroy(hatIngredientTransform.GetChild(0).gameObject);
  }

  private void CollectBeer()
  {
    if (BeerCollectable == null) return;
    
    SoundManager.PlayBeerWin();
    BeerCollectable.FinishLevel(_playerController);
  }
}
