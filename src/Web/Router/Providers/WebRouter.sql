CREATE TABLE [dbo].[Routers]
(
	[Id] VARCHAR(50) NOT NULL,
	[ParentId] VARCHAR(50) NULL,
	[Name] NVARCHAR(50) NOT NULL,
	[Sequence] INT NOT NULL,
	[RoutePath] VARCHAR(50) NULL,
	CONSTRAINT [PK_Routers] PRIMARY KEY ([Id]),
	CONSTRAINT [Router_Router] FOREIGN KEY ([ParentId]) REFERENCES [dbo].[Routers] ([Id])
);

CREATE TABLE [dbo].[RouterModules]
(
	[RouterId] VARCHAR(50) NOT NULL,
	[RouterModuleName] VARCHAR(50) NOT NULL,
	CONSTRAINT [PK_RouterModules] PRIMARY KEY ([RouterId], [RouterModuleName]),
	CONSTRAINT [Router_RouterModule] FOREIGN KEY ([RouterId]) REFERENCES [dbo].[Routers] ([Id]) ON DELETE CASCADE
);

CREATE TABLE [dbo].[JumpableRouters]
(
	[RouterId] VARCHAR(50) NOT NULL,
	[RouterModuleName] VARCHAR(50) NOT NULL,
	[TargetRouterId] VARCHAR(50) NOT NULL,
	CONSTRAINT [PK_JumpableRouters] PRIMARY KEY ([RouterId], [RouterModuleName], [TargetRouterId])
);
