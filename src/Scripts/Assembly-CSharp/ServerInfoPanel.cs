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

        while (true)
        {

            if (PhotonNetwork.insideLobby)
            {
                string t0 = JLang.Get("Player in Server : ", "총 접속자수 : ");

                string t1 = JLang.Get("Player on Gaming : ", "게임중 플레이어 : ");

                string t2 = "Sever : " + PhotonHandler.BestRegionCodeInPreferences.ToString();

                txt_info.text = title + "\n" + t0 + PhotonNetwork.countOfPlayers + "\n" + t1 + PhotonNetwork.countOfPlayersInRooms + "\n" + t2;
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
        PhotonNetwork.OverrideBestCloudServer(CloudRegionCode.us);
    }
}
