/*
 * Shows one of four built-in quotes with its author, picked at random in Start.
 */
using UnityEngine;

using UnityEngine.UI;

public class QuotesManager : MonoBehaviour 
{
	public Text quote;
	public Text author;

	int randomNumber;
	/// <summary>
	/// quoteList and authorList are parallel: index i of each belongs together. Both have a fixed
	/// size of 4, so adding a quote means enlarging both arrays.
	/// </summary>
	string[] quoteList = new string[4];
	string[] authorList = new string[4];
	
	// Use this for initialization
	void Start () 
	{
		this.FillQuotes();
		this.FillAuthors();

		// Seeds with the current millisecond, 0 to 999. Range with an int maximum excludes it, so
		// the index is 0 to 3.
		Random.seed = System.DateTime.Now.Millisecond;
		this.randomNumber = Random.Range(0, this.quoteList.Length);

		this.quote.text = this.quoteList[this.randomNumber];
		this.author.text = this.authorList[this.randomNumber];
	}

	void FillQuotes()
	{
		this.quoteList[0] = "One way to get the most out of life\n is to look upon it as an adventure.";
		this.quoteList[1] = "Learn from yesterday, live for today, hope for tomorrow.\n The important thing is not to stop questioning.";
		this.quoteList[2] = "It's not what you look at that matters.\n It's what you see.";
		this.quoteList[3] = "It's the little details that are vital.\n Little things make big things happen.";

	}

	void FillAuthors()
	{
		this.authorList[0] = "William Feather";
		this.authorList[1] = "Albert Einstein";
		this.authorList[2] = "Henry David Thoreau";
		this.authorList[3] = "John Wooden";
	}

	// Update is called once per frame
	void Update () 
	{
	}
}
