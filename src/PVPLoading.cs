using FairyGUI;
using SLua;
using ProtocolBuffers;
