/*
 * Request with no data; its type, ENDTURNREQUEST, is all it carries.
 */
using System;

namespace SepulcherCommon.Requests
{
    [Serializable]
    public class EndTurnRequest : SepulcherCommand
    {
        public EndTurnRequest()
            : base(SepulcherCommandType.ENDTURNREQUEST, false)
        {
        }
    }
}
