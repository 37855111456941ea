/*
 * Feeds four commands to Program.Main through swapped console streams, then finds the first state
 * line of the menu scene and checks it and the five printed lines after it, in order.
 */
using System;
using System.IO;
using Xunit;

public class ExampleTests : GameTest
{
	[Fact]
	public void ThePlayerTypesCommandsAndReadsWhatHappened()
	{
		TextReader input = Console.In;
		TextWriter output = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetIn( new StringReader( "send Brick1 HasFallen\ntap BtnEffects\nwait 6\nbogus\n" ) );
		Console.SetOut( printed );

		// The finally puts the console back even when Main throws, so later tests keep their own
		// streams.
		try
		{
			Program.Main();
		}
		finally
		{
			Console.SetIn( input );
			Console.SetOut( output );
		}

		string[] lines = printed.ToString().Split( Environment.NewLine );
		int start = Array.FindIndex( lines, l => l.StartsWith( "[scene menu" ) );
		Assert.Contains( "destroyed BtnMessages", lines[start] );
		Assert.Equal( "sound: BB_Block_Hit_Sand plays", lines[start + 1] );
		Assert.Contains( "effects on", lines[start + 2] );
		Assert.Contains( "effects off, music on", lines[start + 3] );
		Assert.Contains( "destroyed TimedObj", lines[start + 4] );
		Assert.Equal( "Unknown command: bogus", lines[start + 5] );
	}
}
