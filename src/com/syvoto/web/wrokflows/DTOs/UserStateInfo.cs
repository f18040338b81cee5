/*
 * Gives a state name, an integer order and a flag about the last request initiator.
 */
namespace com.syvoto.web.wrokflows.DTOs
{
    public class UserStateInfo
    {
        public string StateName { get; set; }

        public int Order { get; set; }

        public bool PickLastRequestInitiator { get; set; }
    }
}
