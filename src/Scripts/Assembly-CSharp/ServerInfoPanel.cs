/*
 * Shows network status in a text field, refreshing every 2 s for the component's lifetime. While
 * in the Photon lobby it lists total players, players in rooms and the preferred region; otherwise
 * it shows a disconnected line. Each label is picked through JLang.Get from two language variants.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ServerInfoPanel : MonoBehaviour
{
    public Text txt_info;
    private void Start()
    {
        StartCoroutine("IEnum_update");
    }
    private IEnumerator IEnum_update()
    {

        string title = JLang.Get("Status >>", "접속현황 >>");

        // Never exits; the loop ends only when the coroutine is stopped or the object is
        // destroyed.
        while (true)
        {

            if (PhotonNetwork.insideLobby)
            {
                string txtPlayers = JLang.Get("Player in Server : ", "총 접속자수 : ");

                string txtPlayersInRooms = JLang.Get("Player on Gaming : ", "게임중 플레이어 : ");

                string txtServer = "Sever : " + PhotonHandler.BestRegionCodeInPreferences.ToString();

                txt_info.text = title + "\n" + txtPlayers + PhotonNetwork.countOfPlayers + "\n" + txtPlayersInRooms + PhotonNetwork.countOfPlayersInRooms + "\n" + txtServer;
            }
            else
            {
                txt_info.text = title + "\n" + JLang.Get("Disconnected", "접속중지");
            }


            yield return new WaitForSeconds(2);
        }
    }

    public void Toggle_changeServer(bool isOn)
    {
        // Whatever the toggle value, this forces the US cloud region.
        PhotonNetwork.OverrideBestCloudServer(CloudRegionCode.us);
    }
}
