// Stand-in for the Google Play Games plugin's realtime multiplayer (GooglePlayGames.BasicApi.Multiplayer):
// CreateQuickGame connects a room with one stand-in peer over the next frames; the peer returns each
// message the player sends, as its own, on the next frame, so both sides of the game's protocol run.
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
	RealTimeMultiplayerListener room;

	public void CreateQuickGame (uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) {
		room = listener;
		Later(listener, () => {
			listener.OnRoomSetupProgress(50f);
			Later(listener, () => {
				listener.OnRoomConnected(true);
				Later(listener, () => listener.OnPeersConnected(new[] { Peer }));
			});
		});
	}

	public void SendMessageToAll (bool reliable, byte[] data) { Echo(data); }

	public void SendMessage (bool reliable, string participantId, byte[] data) {
		if (participantId == Peer) Echo(data);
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
