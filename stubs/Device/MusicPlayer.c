/* Stand-in for the iOS native call _isMusicPlay that AudioManager imports from "__Internal": this device plays no other music. Built as lib__Internal.so beside the game (see src/Game.csproj). */
int _isMusicPlay(void) { return 0; }
