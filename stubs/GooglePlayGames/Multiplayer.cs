// Stand-in for the Google Play Games plugin's realtime multiplayer (GooglePlayGames.BasicApi.Multiplayer):
// CreateQuickGame connects a room with one stand-in peer over the next frames; the peer returns each
// message the player sends, as its own, on the next frame, so both sides of the game's protocol run.
// In the race it plays the player's previous race in that room: the first race meets the plain echo;
// from a rematch on it climbs with the player up to the stair count where the player's previous race
// ended, then falls there (at once when the player falls first). Climbing further wins, less loses.
using System.Text;
using System.Text.Json.Nodes;
using UnityEngine;

namespace GooglePlayGames.BasicApi.Multiplayer {

public delegate void MatchDelegate (TurnBasedMatch match, bool shouldAutoLaunch);

public class Participant {}
public class Invitation {}
public class TurnBasedMatch {}

public interface RealTimeMultiplayerListener {
	void OnRoomSetupProgress (float percent);
	void OnRoomConnected (bool success);
	void OnLeftRoom ();
	void OnParticipantLeft (Participant participant);
	void OnPeersConnected (string[] participantIds);
	void OnPeersDisconnected (string[] participantIds);
	void OnRealTimeMessageReceived (bool isReliable, string senderId, byte[] data);
}

public interface IRealTimeMultiplayerClient {
	void CreateQuickGame (uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener);
	void SendMessageToAll (bool reliable, byte[] data);
	void SendMessage (bool reliable, string participantId, byte[] data);
	void LeaveRoom ();
}

internal class RealTimeClient : IRealTimeMultiplayerClient {
	const string Peer = "p_2";	// the stand-in peer's participant id (the player is p_1)
	// The game's message types and continue types, by their numbers in its protocol.
	const string PlayData = "6", RestartGame = "9", Continue = "0", DropTurn = "1";
	RealTimeMultiplayerListener room;
	int reach, last;	// the player's stair count in this race; where its previous race ended (-1: none)
	bool fallen;		// the peer has fallen in this race

	public void CreateQuickGame (uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) {
		room = listener;
		reach = 0;
		last = -1;
		fallen = false;
		Later(listener, () => {
			listener.OnRoomSetupProgress(50f);
			Later(listener, () => {
				listener.OnRoomConnected(true);
				Later(listener, () => listener.OnPeersConnected(new[] { Peer }));
			});
		});
	}

	public void SendMessageToAll (bool reliable, byte[] data) { Answer(data); }

	public void SendMessage (bool reliable, string participantId, byte[] data) {
		if (participantId == Peer) Answer(data);
	}

	// A rematch starts a new race; in the race the peer sends its own count, or its fall, or nothing once fallen.
	void Answer (byte[] data) {
		JsonObject message = JsonNode.Parse(data).AsObject();
		string type = (string)message["type"];
		if (type == RestartGame) {
			last = reach;
			fallen = false;
		}
		if (type == PlayData) {
			reach = int.Parse((string)message["cnt"]);
			if (last >= 0) {
				if (fallen) return;
				if (reach >= last || (string)message["continue"] != Continue) {
					fallen = true;
					message["cnt"] = last.ToString();
					message["continue"] = DropTurn;
				}
				data = Encoding.UTF8.GetBytes(message.ToJsonString());
			}
		}
		Echo(data);
	}

	public void LeaveRoom () {
		RealTimeMultiplayerListener listener = room;
		room = null;
		if (listener != null) FrameLoop.Post(listener.OnLeftRoom);
	}

	void Echo (byte[] data) {
		RealTimeMultiplayerListener listener = room;
		byte[] copy = (byte[])data.Clone();
		if (listener != null) Later(listener, () => listener.OnRealTimeMessageReceived(true, Peer, copy));
	}

	// Next frame, unless the player has left that room meanwhile.
	void Later (RealTimeMultiplayerListener listener, System.Action action) {
		FrameLoop.Post(() => { if (room == listener) action(); });
	}
}

}
