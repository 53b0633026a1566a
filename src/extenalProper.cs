// extenalProper: the soldiers' name for DataBank, the stage multiplier they scale damage and health by
global using extenalProper = DataBank;
