// Stand-in for the Google Play Games plugin's client configuration (GooglePlayGames.BasicApi): the
// builder chain GPGSProcess uses. Invitations and turn-based matches never arrive here.
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi {

public delegate void InvitationReceivedDelegate (Invitation invitation, bool shouldAutoAccept);

public enum DataSource { ReadCacheOrNetwork }

public struct PlayGamesClientConfiguration {
	public class Builder {
		public Builder WithInvitationDelegate (InvitationReceivedDelegate invitationDelegate) { return this; }
		public Builder WithMatchDelegate (MatchDelegate matchDelegate) { return this; }
		public Builder EnableSavedGames () { return this; }
		public PlayGamesClientConfiguration Build () { return new PlayGamesClientConfiguration(); }
	}
}

}
