// The poker rules (PokerRules.cs) are internal because the server stand-in compiles the same
// file; the tests of those rules reach the game's copy through this.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]
