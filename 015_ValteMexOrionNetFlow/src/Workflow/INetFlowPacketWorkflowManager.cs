/*
 * Defines a contract for handling raw flow packets, with processing that callers can suspend and
 * resume per named category.
 */
namespace ValteMex.Orion.NetFlow.Workflow
{
    interface INetFlowPacketWorkflowManager
    {
        bool ProcessPacket(RawFlowPacket packet);

        void Shutdown();

        int GetOldestIntervalInMemory(int nodeid);

        void SuspendPacketProcessing(string category);

        void ResumePacketProcessing(string category);
    }
}
