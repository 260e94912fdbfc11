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
			level = Scenery.Obj("Level", room.transform, 2, 1.5f).AddComponent<Level>();
			GameObject coin = Scenery.Obj("Coin", level.transform, 2, 1.5f, 0.5f, 0.5f);
			coin.AddComponent<Collider>().isTrigger = true;
			Collectable collectable = coin.AddComponent<Collectable>();
			collectable.collectTweenTime = 0.2f;
			collectable.messageNum = 2;
			collectable.sound = Scenery.Clip("chime", 0.5f);
		});
		Transform coin = level.transform.Find("Coin");

		Hold(KeyCode.LeftArrow, 0.2f);
		Assert.Equal(1, level.collected);
		Assert.Equal("chime", audio.otherSources[0].clip.name);
		Run(0.3f);
		Assert.Equal(Vector3.zero, coin.localScale);
		Assert.True(game.paused);

		Run(3);
		Assert.Equal(TransitionMessages.Instance.messages[2], message.messageText.text);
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

		int typed = message.messageText.text.Length;
		Run(0.2f);
		int slow = message.messageText.text.Length - typed;
		typed += slow;
		Hold(KeyCode.X, 0.1f);
		Assert.InRange(slow, 3, 5);
		Assert.True(message.messageText.text.Length - typed >= 2 * slow);
		Run(0.02f);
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
		TransitionMessages.Instance.LoadMessages("one\n\ntwo\n\n\nthree\n\n\n\n\n\nfour");
		Assert.Equal(new[] { "one\n\ntwo", "three", "four" }, TransitionMessages.Instance.messages);
	}
}
