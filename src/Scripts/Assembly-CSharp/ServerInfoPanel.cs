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

        string title = JLang.Get("접속현황 >>", "Status >>");

        while (true)
        {

            if (PhotonNetwork.insideLobby)
            {
                string t0 = JLang.Get("총 접속자수 : ", "Player in Server : ");

                string t1 = JLang.Get("게임중 플레이어 : ", "Player on Gaming : ");

                string t2 = "Sever : " + PhotonHandler.BestRegionCodeInPreferences.ToString();

                txt_info.text = title + "\n" + t0 + PhotonNetwork.countOfPlayers + "\n" + t1 + PhotonNetwork.countOfPlayersInRooms + "\n" + t2;
            }
            else
            {
                txt_info.text = title + "\n" + JLang.Get("접속중지", "Disconnected");
            }


            yield return new WaitForSeconds(2);
        }
    }

    public void Toggle_changeServer(bool isOn)
    {
        PhotonNetwork.OverrideBestCloudServer(CloudRegionCode.us);
    }
}
