/*
 * Checks the event bus that MonoBehaviours join through Listen and leave through StopListening or
 * by being destroyed. Emit calls a name's handlers newest first and gives each as many leading
 * arguments as it takes. It works over the handlers it began with, so a stop made during an emit
 * holds from the next one. A handler whose parameter type doesn't match is skipped with a warning
 * naming its object, and the others still run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class J01_EventBusTests
{
	class Listener : MonoBehaviour
	{
	}

	static Listener NewListener(string name)
	{
		return new GameObject(name).AddComponent<Listener>();
	}

	[Fact]
	public void J01_ListenEmitStopListening_NewestFirstWithArguments()
	{
		var calls = new List<string>();
		var first = NewListener("first");
		var second = NewListener("second");
		var third = NewListener("third");
		first.Listen<int, string>("j01.changed", (n, s) => calls.Add("first " + n + " " + s));
		second.Listen<int>("j01.changed", n => calls.Add("second " + n));
		third.Listen("j01.changed", () => calls.Add("third"));

		GameEventAggregator.Emit("j01.changed", 7, "seven");
		Assert.Equal(new[] { "third", "second 7", "first 7 seven" }, calls);

		calls.Clear();
		second.StopListening("j01.changed");
		GameEventAggregator.Emit("j01.changed", 8, "eight");
		Assert.Equal(new[] { "third", "first 8 eight" }, calls);

		calls.Clear();
		// Destroying the owner's game object drops its handler without any StopListening call.
		UnityEngine.Object.Destroy(third.gameObject);
		GameEventAggregator.Emit("j01.changed", 9, "nine");
		Assert.Equal(new[] { "first 9 nine" }, calls);

		// A handler that stops its own object's two entries mid-emit: the emit goes on over the
		// entries it began with, and the stop holds from the next emit.
		calls.Clear();
		var twice = NewListener("twice");
		twice.Listen("j01.changed", () => calls.Add("twice"));
		twice.Listen("j01.changed", () => { calls.Add("twice stops"); twice.StopListening("j01.changed"); });
		// Emit 10 runs "twice stops", then "twice", then first; emit 11 reaches only first.
		GameEventAggregator.Emit("j01.changed", 10, "ten");
		GameEventAggregator.Emit("j01.changed", 11, "eleven");
		Assert.Equal(new[] { "twice stops", "twice", "first 10 ten", "first 11 eleven" }, calls);
	}

	[Fact]
	public void J01_HandlerOfWrongSignature_OnlyWarns()
	{
		var calls = new List<string>();
		var wrong = NewListener("wrong");
		var right = NewListener("right");
		wrong.Listen<string>("j01.count", s => calls.Add("wrong " + s));
		right.Listen<int>("j01.count", n => calls.Add("right " + n));

		string log = TestScene.Console(() => GameEventAggregator.Emit("j01.count", 3));
		Assert.Equal(new[] { "right 3" }, calls);
		Assert.Contains("Handler for event was of unexpected type. Listener is 'wrong'", log);
	}
}
