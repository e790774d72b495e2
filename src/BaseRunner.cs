using UnityEngine;
using System.Collections;

/// <summary>
/// A runner standing on a base in the AI's look-ahead model. Only the speed matters: it decides
/// how far the runner goes on a hit (GameControlScript.ProcessHit), whether a stolen base card
/// moves it and whether a pickoff card can take it.
/// </summary>
public class BaseRunner {

	internal CardController.Speed speed;

	public BaseRunner(CardController.Speed speed) {
		this.speed = speed;
	}

	internal BaseRunner Copy() {
		return new BaseRunner(speed);
	}

	public override string ToString() {
		return speed.ToString();
	}
}
