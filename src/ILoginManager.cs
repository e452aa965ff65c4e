/*
 * Login by access token and title id, name update, and a player-id check.
 */
using UnityEngine;

public interface ILoginManager
{
    void LoginWithFB(string accessToken, string titleId);

    void UpdateName(string userName);

    bool IsYou(string playFabId);

}
