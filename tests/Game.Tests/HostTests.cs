using Xunit;

// The host's typed commands: a mistyped command is answered, and the host goes on.
public class HostTests : GameTest
{
	[Fact]
	public void MistypedCommandsAreAnsweredNotThrown()
	{
		Assert.Equal("no key", Host("key"));
		Assert.Equal("no key Spacebar", Host("key Spacebar"));
		Assert.Equal("no seconds", Host("wait"));
		Assert.Equal("no seconds abc", Host("wait abc"));

		Login("alice");
		// A class that does not exist and a value that is not a number are both answered as text,
		// not thrown.
		Assert.Equal("no class Nope", Host("open HRSceneSoulUpLevel Nope.GetIdOnly=1"));
		Assert.Equal("no Int32 x", Host("open HRSceneSoulUpLevel HRLogicSoulSystem.GetIdOnly=x"));
	}
}
