// The example's LIN database, filled in code: two networks on LIN channels 1 and 2.
using Vector.CANalyzer;
using Vector.COMdbLib;

namespace LinFilterBlockExample
{
    public static class SampleDatabase
    {
        /// <summary>
        /// Adds the databases "Body" (network "BodyLIN") and "Seat" (network "SeatLIN") to the host
        /// and configures LIN channel 1 with BodyLIN and channel 2 with SeatLIN.
        /// </summary>
        public static void Create(HostApplication host)
        {
            // Both networks follow the same pattern: a master, two slaves, three unconditional
            // frames and one frame of another type, then the diagnostic pair.
            LinNetwork body = host.Database.AddDatabaseFile("Body", "Body.ldf").AddNetwork("BodyLIN");
            LinMasterNode bodyMaster = body.SetMaster("BodyMaster");
            LinSlaveNode doorLeft = body.AddSlave("DoorLeft", 0x10, 0x11, 0x001E, 0x0101);
            LinSlaveNode doorRight = body.AddSlave("DoorRight", 0x12, 0x13, 0x001E, 0x0102);
            // Frame 0x10 has four data bytes, is sent by the master and is read by both door
            // slaves. This network uses IDs 0x10 to 0x13, and the seat network uses 0x20 to 0x23.
            body.AddFrame(0x10, "BodyCmd", LINFrameType.LF_Type_Unconditional, 4).PublishedBy(bodyMaster).SubscribedBy(doorLeft, doorRight);
            body.AddFrame(0x11, "DoorLeftStatus", LINFrameType.LF_Type_Unconditional, 2).PublishedBy(doorLeft).SubscribedBy(bodyMaster);
            body.AddFrame(0x12, "DoorRightStatus", LINFrameType.LF_Type_Unconditional, 2).PublishedBy(doorRight).SubscribedBy(bodyMaster);
            // As an event-triggered frame, it lists both doors as publishers, since in LIN either
            // slave may answer its header.
            body.AddFrame(0x13, "DoorEvent", LINFrameType.LF_Type_EventTriggered, 2).PublishedBy(doorLeft, doorRight).SubscribedBy(bodyMaster);
            AddDiagnosticFrames(body, bodyMaster, doorLeft, doorRight);

            LinNetwork seat = host.Database.AddDatabaseFile("Seat", "Seat.ldf").AddNetwork("SeatLIN");
            LinMasterNode seatMaster = seat.SetMaster("SeatMaster");
            LinSlaveNode heater = seat.AddSlave("SeatHeater", 0x20, 0x21, 0x0033, 0x0201);
            LinSlaveNode motor = seat.AddSlave("SeatMotor", 0x22, 0x23, 0x0033, 0x0202);
            seat.AddFrame(0x20, "SeatCmd", LINFrameType.LF_Type_Unconditional, 4).PublishedBy(seatMaster).SubscribedBy(heater, motor);
            seat.AddFrame(0x21, "HeaterStatus", LINFrameType.LF_Type_Unconditional, 2).PublishedBy(heater).SubscribedBy(seatMaster);
            seat.AddFrame(0x22, "MotorStatus", LINFrameType.LF_Type_Unconditional, 2).PublishedBy(motor).SubscribedBy(seatMaster);
            // A sporadic frame is published by the master, which in LIN sends it only when it has
            // data for it.
            seat.AddFrame(0x23, "SeatPosition", LINFrameType.LF_Type_Sporadic, 3).PublishedBy(seatMaster).SubscribedBy(motor);
            AddDiagnosticFrames(seat, seatMaster, heater, motor);

            // The two strings are the network names given to AddNetwork above.
            host.Configuration.SetLINChannels("BodyLIN", "SeatLIN");
        }

        private static void AddDiagnosticFrames(LinNetwork network, LinMasterNode master, params LinSlaveNode[] slaves)
        {
            // IDs 60 and 61 are 0x3C and 0x3D, the LIN master request and slave response frames,
            // each eight bytes long. Every slave passed in publishes SlaveResp and subscribes to
            // MasterReq.
            network.AddFrame(60, "MasterReq", LINFrameType.LF_Type_Diagnostic, 8).PublishedBy(master).SubscribedBy(slaves);
            network.AddFrame(61, "SlaveResp", LINFrameType.LF_Type_Diagnostic, 8).PublishedBy(slaves).SubscribedBy(master);
        }
    }
}
