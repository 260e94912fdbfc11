/*
 * Checks collecting a coin from a level, the typing and closing of FadeMessage, and how
 * TransitionMessages splits its text.
 */
using UnityEngine;
using Xunit;

public class MessageTests : Play
{
	FadeMessage message => Camera.main.GetComponentInChildren<FadeMessage>();

	[Fact]
	public void Job08_CollectingShrinksIntoTheKingCountsPlaysAndShowsItsMessageUntilClosed()
	{
		AudioManager audio = null;
		Level level = null;
		World(4, () =>
		{
			audio = Scenery.Audio();
			level = Scenery.Level(room.transform, 2, 2);
		});
		Transform coin = level.transform.Find("Coin");

		// Walking left into the coin counts it at once and plays the chime. Within 0.4 s it has
		// shrunk to nothing and paused the game.
		Hold(KeyCode.LeftArrow, 0.2f);
		Assert.Equal(1, level.collected);
		Assert.Equal("chime", audio.otherSources[0].clip.name);
		Run(0.4f);
		Assert.Equal(Vector3.zero, coin.localScale);
		Assert.True(game.paused);

		Run(3);
		Assert.Equal(TransitionMessages.Instance.messages[2], message.messageText.text);
		// X closes the shown message, and the game is unpaused within 0.4 s.
		Tap(KeyCode.X);
		Run(0.4f);
		Assert.False(game.paused);
		Assert.False(message.messageText.renderer.enabled);
	}

	[Fact]
	public void InterruptSpeedsTheTypingAndClosesTheMessageOnlyOnceComplete()
	{
		World(4);
		message.StartMessage(0);
		Run(0.4f);
		Assert.Equal(FadeMessage.State.SpellOut, message.state);

		// Characters typed in 0.2 s without X must be 3 to 5. Holding X for half that time must
		// type at least twice as many, so holding speeds typing at least fourfold.
		int typed = message.messageText.text.Length;
		Run(0.2f);
		int slow = message.messageText.text.Length - typed;
		typed += slow;
		Hold(KeyCode.X, 0.1f);
		Assert.InRange(slow, 3, 5);
		Assert.True(message.messageText.text.Length - typed >= 2 * slow);
		Run(0.02f);
		// An X tap while still spelling out leaves the state alone. Once typing is done, a tap
		// moves it on.
		Tap(KeyCode.X);
		Assert.Equal(FadeMessage.State.SpellOut, message.state);

		Run(2);
		Tap(KeyCode.X);
		Assert.Equal(FadeMessage.State.FadeIn, message.state);
	}

	[Fact]
	public void MessagesSplitAtTwoBlankLinesAndDropEmptyPieces()
	{
		World(4);
		// A single blank line stays inside a message, while two or more blank lines split it. The
		// empty pieces between the six newlines are dropped.
		TransitionMessages.Instance.LoadMessages("one\n\ntwo\n\n\nthree\n\n\n\n\n\nfour");
		Assert.Equal(new[] { "one\n\ntwo", "three", "four" }, TransitionMessages.Instance.messages);
	}
}
