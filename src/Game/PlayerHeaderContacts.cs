/*
 * Passes the header collider's 2D physics contacts on to the Player singleton. Trigger enter and
 * exit, and collision enter, are each wrapped in a JordanCollisionInfo marked as detected by
 * Physics2D and handed to Player.Instance.OnHeaderContact.
 */
using Assets.Classes.Core;
using UnityEngine;

namespace Assets.Classes.Game
{
    /// <summary>
    /// Sits on the header's collider (Player adds it) and hands its physics contacts to Player.
    /// </summary>
    public class PlayerHeaderContacts : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            // Trigger callbacks carry no Collision2D, so null is passed as the collision.
            Report(Player.JordanCollisionInfo.CollisionType.Enter, other, null);
        }

        private void OnTriggerExit2D(Collider2D other)
        {
            Report(Player.JordanCollisionInfo.CollisionType.Leave, other, null);
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            // collision.collider is the other object's collider, the same role that other plays in
            // the trigger callbacks.
            Report(Player.JordanCollisionInfo.CollisionType.Enter, collision.collider, collision);
        }

        private void Report(Player.JordanCollisionInfo.CollisionType type, Collider2D other, Collision2D collision)
        {
            // Relies on Player.Instance being set whenever a contact arrives.
            Player.Instance.OnHeaderContact(new Player.JordanCollisionInfo(type,
                Player.JordanCollisionInfo.CollisionDetectionMethod.ByPhysics2D, other, collision));
        }
    }
}
