/*
 * Plain holder that pairs a played card's id with an immediate-action card's id; the parameterless
 * constructor sets both to -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImmediateActionNextAllCardIds {
    public ImmediateActionNextAllCardIds () {
        this.playedCardId = -1;
        this.immActionCardId = -1;
    }

    public ImmediateActionNextAllCardIds (int playedCardId, int immActionCardId) {
        this.playedCardId = playedCardId;
        this.immActionCardId = immActionCardId;
    }

    public int playedCardId {
        get;
        set;
    }

    public int immActionCardId {
        get;
        set;
    }
}
