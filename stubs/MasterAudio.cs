// Stand-in for the DarkTonic MasterAudio asset: Block_Respawner only imports the namespace.
namespace DarkTonic.MasterAudio { }
