-- public.stts as ConcentradorAdaptive reads and updates it: one row per pump.
-- todettotais is the JSON text with vvloffiscal, vmen and vmenpreset (numbers);
-- a pump is listed when vvloffiscal is above 32, and unblocking sets emergencial = 0.
CREATE TABLE public.stts (
    nrbomba integer PRIMARY KEY,
    codigofilial integer,
    todettotais text,
    emergencial integer
);
