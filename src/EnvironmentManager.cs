using UnityEngine;

public class EnvironmentManager : MonoBehaviour {

	public PlayerController playerController;

	// Dresses the home player in skin e, as PlayerController.Start does in the game.
	public void EnvironmentChange(int e)
	{
		Renderer c1 = playerController.transform.GetChild(3).GetComponent<Renderer>();
		Renderer c2 = playerController.transform.GetChild(4).GetComponent<Renderer>();

		Material[] tempMat = c1.materials;
		tempMat[1] = playerController.playerMat[e];

		c1.materials = tempMat;
		c2.materials = tempMat;
	}
}
