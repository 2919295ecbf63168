/*
 * When the player enters this trigger, saved checkpoints are cleared and the scene with the next
 * build index loads.
 */
using UnityEngine;

public class EndActI : MonoBehaviour
{

	void OnTriggerEnter2D(Collider2D col)
    {
		if (col.gameObject.tag == "Player")
		{
			CheckpointsGeneral.ClearCheckPoints();
			LevelLoader.Load(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
		}
    }

}
