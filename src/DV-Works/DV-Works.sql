-- The measurement database of DV-Works: one row a measurement (CColumn.tblMeasure).
CREATE TABLE tblMeasure (
    me_No INTEGER PRIMARY KEY AUTOINCREMENT,
    me_Time DATETIME,
    me_Viscosity DOUBLE,
    me_Temperature DOUBLE,
    me_Torque DOUBLE,
    me_Spindle DOUBLE,
    me_Speed DOUBLE,
    me_ShearRate DOUBLE,
    me_ShearStress DOUBLE,
    me_SamplingTime TEXT,
    me_Density DOUBLE,
    me_KinematicViscosity DOUBLE
);
