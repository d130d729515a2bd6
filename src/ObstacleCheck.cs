/*
 * Reacts to trigger contacts by tag, ending the game through the assigned controller or
 * deactivating touched stones and bottom planes.
 */
using UnityEngine;

public class ObstacleCheck : MonoBehaviour
{
    public PlayerController playerController;

	private void OnTriggerEnter(Collider col)
    {
        // Tags are compared exactly and case-sensitively; playerController must be assigned before
        // an obstacle_obj contact.
        if (col.tag.Equals("obstacle_obj"))
        {
            playerController.GameOver();
        }
        if (col.tag.Equals("obstacle_stone"))
        {
            col.gameObject.SetActive(false);
        }
        if (col.tag.Equals("bottom_planes"))
        {
            col.gameObject.SetActive(false);
        }
    }
}
