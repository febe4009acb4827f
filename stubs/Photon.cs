// Stand-in for Photon PUN's client (PhotonNetwork, PhotonHandler, CloudRegionCode), which no registry serves. The
// game's server is not rebuilt: its state here is what the server would report, set by the example or a test.
public enum CloudRegionCode { eu, us, asia, jp, kr }

public static class PhotonHandler
{
    public static CloudRegionCode BestRegionCodeInPreferences;
}

public static class PhotonNetwork
{
    public static bool connected, insideLobby, inRoom;
    public static int countOfPlayers, countOfPlayersInRooms;

    public static void Disconnect()
    {
        connected = insideLobby = inRoom = false;
    }

    public static void LeaveRoom()
    {
        inRoom = false;
    }

    public static void OverrideBestCloudServer(CloudRegionCode code)
    {
        PhotonHandler.BestRegionCodeInPreferences = code;
    }
}
