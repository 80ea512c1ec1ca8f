/*
 * INIT, PLAYER, PING and PLAYERINFORMATION go with commands built as system commands; the game
 * commands and requests use the later values.
 */
namespace SepulcherCommon
{
    public enum SepulcherCommandType
    {
        INIT,
        PLAYER,
        PING,
        PLAYERINFORMATION,
        NEWTILE,
        NEWMODEL,
        HIGHLIGHT,
        SKILLHIGHLIGHT,
        CLEARHIGHLIGHT,
        MOVE,
        PUTMODELONPOSITION,
        EFFECT,
        FLOATINGTEXT,
        KILLCREATURE,
        ATTRIBUTES,
        NEWCHAT,
        MOVEREQUEST,
        USESKILLREQUEST,
        ENDTURNREQUEST
    }
}
