-- The database of Text generator (txtgen.mdb): tables, saved queries and starting rows.
-- As in Access, number columns default to 0 and yes/no columns (BIT) read back as booleans.
-- The saved queries work on the current project, the Setting row named Project.

CREATE TABLE Setting (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name VARCHAR(50), [Value] VARCHAR(255));
CREATE TABLE StopList (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name VARCHAR(255));
CREATE TABLE Project (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name VARCHAR(255));
CREATE TABLE Query (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name VARCHAR(255));
CREATE TABLE Answer (ID INTEGER PRIMARY KEY AUTOINCREMENT, HREF TEXT, Name TEXT, Comment TEXT, PackComment TEXT, Size INTEGER DEFAULT 0);
CREATE TABLE Chief (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT);
CREATE TABLE Status (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name VARCHAR(50));
CREATE TABLE WorkProject (ID INTEGER PRIMARY KEY AUTOINCREMENT, Project INTEGER DEFAULT 0, Query INTEGER DEFAULT 0,
    Answer INTEGER DEFAULT 0, AnsPos INTEGER DEFAULT 0, Status INTEGER DEFAULT 0, InWork BIT DEFAULT 0,
    [Date] DATETIME, Chief INTEGER DEFAULT 0, [Transaction] INTEGER DEFAULT 0);

CREATE VIEW ListProject AS
SELECT Name FROM Project ORDER BY ID;

CREATE VIEW ListQuery AS
SELECT Project.Name AS [Project.Name], WorkProject.[Date] AS [Date], WorkProject.[Transaction] AS [Transaction],
    Query.Name AS [Query.Name], IFNULL(Status.Name, 'Ready') AS [Status.Name]
FROM WorkProject INNER JOIN Project ON Project.ID = WorkProject.Project
    INNER JOIN Query ON Query.ID = WorkProject.Query
    LEFT JOIN Status ON Status.ID = WorkProject.Status
WHERE Project.Name = (SELECT [Value] FROM Setting WHERE Name = 'Project')
ORDER BY WorkProject.ID;

CREATE VIEW ListQueryForRun AS
SELECT Query.Name AS Name
FROM WorkProject INNER JOIN Project ON Project.ID = WorkProject.Project
    INNER JOIN Query ON Query.ID = WorkProject.Query
    INNER JOIN Status ON Status.ID = WorkProject.Status
WHERE Project.Name = (SELECT [Value] FROM Setting WHERE Name = 'Project') AND Status.Name = 'Waiting'
GROUP BY Query.ID
ORDER BY MIN(WorkProject.ID);

CREATE VIEW ListAnswer AS
SELECT WorkProject.ID AS ID, Project.Name AS [Project.Name], WorkProject.AnsPos AS AnsPos, Answer.HREF AS HREF,
    Answer.Name AS [Answer.Name], Answer.Comment AS Comment, WorkProject.InWork AS InWork,
    Chief.Name AS [Chief.Name], WorkProject.[Date] AS [Date]
FROM WorkProject INNER JOIN Project ON Project.ID = WorkProject.Project
    INNER JOIN Answer ON Answer.ID = WorkProject.Answer
    LEFT JOIN Chief ON Chief.ID = WorkProject.Chief
WHERE Project.Name = (SELECT [Value] FROM Setting WHERE Name = 'Project')
ORDER BY WorkProject.ID;

CREATE VIEW SelectedAnswerCurProject AS
SELECT Answer.PackComment AS PackComment, Answer.Size AS Size
FROM WorkProject INNER JOIN Project ON Project.ID = WorkProject.Project
    INNER JOIN Answer ON Answer.ID = WorkProject.Answer
WHERE Project.Name = (SELECT [Value] FROM Setting WHERE Name = 'Project') AND WorkProject.InWork <> 0
GROUP BY Answer.ID
ORDER BY MIN(WorkProject.AnsPos), Answer.ID;

CREATE VIEW SizeSelectedAnswerCurProject AS
SELECT SUM(Size) AS sumProject FROM SelectedAnswerCurProject;

INSERT INTO Setting (Name, [Value]) VALUES ('NameOfProgramm', 'Text generator v 1.5');
INSERT INTO Setting (Name, [Value]) VALUES ('Mode', 'Easy');
INSERT INTO Setting (Name, [Value]) VALUES ('Project', 'noname');
INSERT INTO Setting (Name, [Value]) VALUES ('CountRowsOFPage', '10');
INSERT INTO Setting (Name, [Value]) VALUES ('CurrentPage', '0');

INSERT INTO Project (ID, Name) VALUES (1, 'noname');
INSERT INTO WorkProject (Project) VALUES (1);
INSERT INTO Chief (ID, Name) VALUES (1, '');

INSERT INTO Status (ID, Name) VALUES (1, 'Ready');
INSERT INTO Status (ID, Name) VALUES (2, 'Waiting');
INSERT INTO Status (ID, Name) VALUES (3, 'Successful');
INSERT INTO Status (ID, Name) VALUES (4, 'Execing');
INSERT INTO Status (ID, Name) VALUES (5, 'Writing to base');
INSERT INTO Status (ID, Name) VALUES (6, 'Error');
INSERT INTO Status (ID, Name) VALUES (7, 'Pause');
