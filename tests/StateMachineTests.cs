/*
 * Checks the login state machine's state names after events. The first test calls Event and Init
 * directly after LoginScene.Start. The second test counts frames after closing the notice to time
 * a delayed event.
 */
using NetProtocol;
using Xunit;

public class StateMachineTests
{
    [Fact]
    public void EventsChangeOrKeepTheStateAndUnknownStatesAreRefused()
    {
        if (Fresh.Run(this)) return;
        LoginScene.Start();
        Assert.Equal("AccountState", StateMachine.Instance.CurrentState);

        // An unknown event returns true but keeps the state.
        Assert.True(StateMachine.Instance.Event("NoSuchEvent"));
        Assert.Equal("AccountState", StateMachine.Instance.CurrentState);

        // Init with the base State type is refused and the state is kept.
        Assert.False(StateMachine.Instance.Init<State>());
        Assert.Equal("AccountState", StateMachine.Instance.CurrentState);

        ServerInfo server = new ServerInfo();
        server.ip = "127.0.0.1:7001";
        Assert.True(StateMachine.Instance.Event("ConnectGameServer", server));
        Assert.Equal("GameState", StateMachine.Instance.CurrentState);
    }

    [Fact]
    public void ADelayedEventFiresOnlyAfterItsDelay()
    {
        if (Fresh.Run(this)) return;
        Play.Login();
        LoginScene.Click("btnClosePlatformNotice");
        // The delayed event has not fired after 19 frames and has fired by frame 21.
        LoginScene.Frames(19);
        Assert.DoesNotContain("txtSelectServer", LoginScene.Screen());
        LoginScene.Frames(2);
        Assert.Equal("23服[待开启]", Play.Text("txtSelectServer"));
    }
}
