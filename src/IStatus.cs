using UnityEngine;

/// <summary>
/// A body part that takes the player's pose. Player.notifiToBodies passes the new state to every body
/// part.
/// </summary>
public interface IStatus
{
	void setStatus(Player.Status status);
}
