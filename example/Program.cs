using System;

/// <summary>The start: `dotnet run --project example`.</summary>
public static class Program
{
	public static void Main() { Scenes.Walk(Console.Out); }
}
